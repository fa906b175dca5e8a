// Stand-in for Audio Toolkit (ClockStone): AudioController with its categories, the object pool and
// the singleton base. There is no audio device: a sound that plays is printed with its category.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;
	public static T Instance { get { return instance ? instance : (instance = FindObjectOfType<T>()); } }
	protected virtual void Awake() { instance = this as T; }
}

[System.Serializable]
public class AudioCategory
{
	public string Name;
	public float Volume = 1f;
	public string[] AudioItems = new string[0];
}

/// <summary>Plays audio items by name; an item's category volume of 0 silences it.</summary>
public class AudioController : SingletonMonoBehaviour<AudioController>
{
	public AudioCategory[] AudioCategories = new AudioCategory[0];
	public bool Persistent = true;
	/// <summary>What is playing now: the music and the sounds not yet stopped.</summary>
	public readonly HashSet<string> playing = new HashSet<string>();
	public string currentMusic;

	protected override void Awake()
	{
		base.Awake();
		if (Persistent) DontDestroyOnLoad(gameObject);
	}

	AudioCategory categoryOf(string item) { return AudioCategories.FirstOrDefault(c => c.AudioItems.Contains(item)); }

	static bool start(string item, string kind)
	{
		AudioController ac = Instance;
		AudioCategory cat = ac ? ac.categoryOf(item) : null;
		if (cat == null)
		{
			Debug.LogWarning("Audio item with name '" + item + "' does not exist");
			return false;
		}
		ac.playing.Add(item);
		if (cat.Volume > 0) EngineHost.output("[" + kind + "] " + item + " (" + cat.Name + ")");
		return true;
	}

	public static void Play(string audioID) { start(audioID, "sound"); }
	public static void Play(string audioID, float volume, float delay, float startTime) { start(audioID, "sound"); }
	public static void Stop(string audioID) { if (Instance) Instance.playing.Remove(audioID); }
	public static bool IsPlaying(string audioID) { return Instance && Instance.playing.Contains(audioID); }
	public static void PlayMusic(string audioID)
	{
		StopMusic();
		if (start(audioID, "music")) Instance.currentMusic = audioID;
	}
	public static void StopMusic()
	{
		if (!Instance || Instance.currentMusic == null) return;
		Instance.playing.Remove(Instance.currentMusic);
		Instance.currentMusic = null;
	}
	public static void SetCategoryVolume(string name, float volume)
	{
		AudioCategory cat = Instance ? Instance.AudioCategories.FirstOrDefault(c => c.Name == name) : null;
		if (cat == null) return;
		// The music that plays on is heard again once its category is turned back up.
		if (cat.Volume <= 0 && volume > 0 && cat.AudioItems.Contains(Instance.currentMusic)) EngineHost.output("[music] " + Instance.currentMusic + " (" + name + ")");
		cat.Volume = volume;
	}
}

public class PoolableObject : MonoBehaviour { }

/// <summary>Reuses deactivated copies of a poolable prefab.</summary>
public static class ObjectPoolController
{
	static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
	static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

	public static GameObject Instantiate(GameObject prefab)
	{
		if (!pools.TryGetValue(prefab, out List<GameObject> pool)) pools[prefab] = pool = new List<GameObject>();
		pool.RemoveAll(g => !g);
		GameObject go = pool.FirstOrDefault();
		if (go != null)
		{
			pool.Remove(go);
			go.SetActive(true);
			return go;
		}
		go = Object.Instantiate(prefab);
		if (go.GetComponent<PoolableObject>() != null) prefabOf[go] = prefab;
		return go;
	}

	public static void Destroy(GameObject go)
	{
		if (prefabOf.TryGetValue(go, out GameObject prefab))
		{
			go.SetActive(false);
			pools[prefab].Add(go);
		}
		else Object.Destroy(go);
	}
}
