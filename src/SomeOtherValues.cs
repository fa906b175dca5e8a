/*
 * Holds two public integer fields, integer and score, for the Inspector.
 */
using UnityEngine;

public class SomeOtherValues : MonoBehaviour {
	
	public int integer;
	public int score;
}
