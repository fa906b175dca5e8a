/*
 * Rises 1 unit a second and destroys its object above y 6.
 */
using UnityEngine;

public class Cifra : MonoBehaviour {


	void Start () {
	}
	
	void Update () {
			transform.position+=new Vector3(0,1*Time.deltaTime,0);
		if(transform.position.y>6){

			Destroy(gameObject);}
	}
}
