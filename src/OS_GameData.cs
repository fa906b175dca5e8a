using UnityEngine;

/// <summary>
/// The persistent object that carries the session's game data between scenes; destroyed when the
/// game resets or a tutorial restarts.
/// </summary>
public class OS_GameData : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
