using UnityEngine;

/// <summary>
/// Plays one-shot effects by name from Resources/Fx; each effect removes itself after a while.
/// </summary>
public class OS_EffectManager : MonoBehaviour
{
	static OS_EffectManager _instance;
	public static OS_EffectManager instance
	{
		get
		{
			if (_instance == null) _instance = new GameObject("OS_EffectManager").AddComponent<OS_EffectManager>();
			return _instance;
		}
	}

	public float lifeTime = 2f;

	public GameObject genFx(string fxName, Vector3 position, Quaternion rotation)
	{
		GameObject prefab = Resources.Load("Fx/" + fxName) as GameObject;
		GameObject fx = prefab != null ? (GameObject)Instantiate(prefab, position, rotation) : new GameObject(fxName);
		fx.transform.position = position;
		Destroy(fx, lifeTime);
		return fx;
	}
}
