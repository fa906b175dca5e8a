/*
 * Attaches a MonoBehaviour whose Start and Update callbacks are empty.
 */
using UnityEngine;

namespace DorroRix {
public class SkillGenerator : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
}
