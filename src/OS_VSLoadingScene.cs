using System.Collections;
using UnityEngine;

/// <summary>
/// The versus intro shown while a VS round loads: both sides slide in, then it holds.
/// </summary>
public class OS_VSLoadingScene : MonoBehaviour
{
	public float holdTime = 1.5f;

	public IEnumerator coLoad()
	{
		GetComponent<Animator>().SetTrigger("vs");
		yield return new WaitForSeconds(holdTime);
	}
}
