using UnityEngine;

public class ActRotatorExample : MonoBehaviour {
	
	[Range(1, 100)]
	public float speed = 5.0F;

	
	// Update is called once per frame
	void Update () {
		// Turns by speed degrees per second about all three axes.
		transform.Rotate(speed * Time.deltaTime, speed * Time.deltaTime, speed * Time.deltaTime);
	}
}
