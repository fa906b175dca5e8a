using UnityEngine;

/// <summary>
/// Controller of the EULA scene; web view notices shown there toggle its loading panel.
/// </summary>
public class EulaSceneController : MonoBehaviour
{
	public static EulaSceneController instance;
	public UIPanel loading;

	void Awake()
	{
		instance = this;
	}

	public void setLoading(bool isLoading)
	{
		if (loading != null) loading.gameObject.SetActive(isLoading);
	}
}
