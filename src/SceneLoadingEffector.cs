using UnityEngine;

/// <summary>
/// The cover that closes over the screen while a scene loads (cut in) and opens after (cut out).
/// </summary>
public class SceneLoadingEffector : MonoBehaviour
{
	public Vector3 shakeAmount = new Vector3(0.1f, 0.1f, 0);

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void cutin()
	{
		GetComponent<Animator>().SetTrigger("cutin");
	}

	public void cutout()
	{
		GetComponent<Animator>().SetTrigger("cutout");
	}

	public void shakeCamera()
	{
		if (BRANELOR_Shakable.instance != null) BRANELOR_Shakable.instance.shakeCamera(0.3f, shakeAmount);
	}
}
