/*
 * Moves an object each frame along a direction picked once in Start, optionally adding gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour //Use for Demo only
{

		public bool gravity = false;

		Vector3 dir;
		public float speed = 30;
		public Vector3 baseDir = Vector3.zero;
		public Vector3 axis = Vector3.forward;

		void Start ()
		{
				// The vector is normalized before axis scaling and the baseDir offset, so the
				// final length need not be 1.
				dir = new Vector3 (Random.Range (0.0f, 360.0f), Random.Range (0.0f, 360.0f), Random.Range (0.0f, 360.0f)).normalized;
				dir.Scale (axis);
				dir += baseDir;
		}

		void Update ()
		{
				transform.Translate (dir * speed * Time.deltaTime);
				if (gravity)
						transform.Translate (Physics.gravity * Time.deltaTime);
		}
}
