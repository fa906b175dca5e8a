/*
 * Sets this renderer's material to the entry at activeIndex in materials.
 */
using UnityEngine;

public class BRANELOR_HomePlayerProp_Ball : MonoBehaviour {

	public Material[] materials;

	public void setMaterial(int activeIndex)
	{
		GetComponent<Renderer>().material = materials[activeIndex];
	}
}
