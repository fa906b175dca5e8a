/*
 * Times 10,000 reads of transform.position and then 10,000 reads of localPosition with a Stopwatch
 * in Start, logging each result.
 */
using UnityEngine;
using System.Diagnostics;

public class TestTransformSpeed : MonoBehaviour {

	void Start () {
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();

			for(int i = 0; i < 10000; ++i)
			{
				Vector3 pos =  transform.position;
			}
			
			stopwatch.Stop();
			// ElapsedTicks counts Stopwatch ticks, whose length follows Stopwatch.Frequency; the
			// logged number is seconds only when that frequency is 10,000,000.
			UnityEngine.Debug.Log(stopwatch.ElapsedTicks / 10000000F);
		}

		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			
			for(int i = 0; i < 10000; ++i)
			{
				Vector3 pos =  transform.localPosition;
			}
			
			stopwatch.Stop();
			UnityEngine.Debug.Log(stopwatch.ElapsedTicks / 10000000F);
		}

		
	}
}
