/*
 * Follows cameraContainer each frame on x and z, holding y at 0, and stays put while it is unset.
 */
using UnityEngine;

public class RadarController : MonoBehaviour {
	public Transform cameraContainer;

    void Update()
    {
        if (cameraContainer != null)
        {
            transform.position = cameraContainer.position - new Vector3(0, cameraContainer.position.y, 0);
        }
    }
}
