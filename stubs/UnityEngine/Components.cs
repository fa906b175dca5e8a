// Stand-in for Unity's built-in components and assets (no rendering): Camera, Light, Renderer, Material,
// TextMesh, Animator, AudioSource, textures, sprites, and AndroidJavaClass/Object (no Java: calls are
// recorded and answer default values).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LightShadows { None, Hard, Soft }
	public enum TextureFormat { ARGB32, RGB24, RGBA32 }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic;
		public float fieldOfView = 60f;
		public Color backgroundColor;
		public int cullingMask = -1;
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }

		/// <summary>A plain orthographic mapping: the camera's view is 2*orthographicSize high around its position.</summary>
		float unitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
		/// <summary>
		/// Both mappings ignore the camera's rotation and the orthographic flag and treat every
		/// camera as orthographic, whereas Unity uses the full projection, perspective included.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x / unitsPerPixel + Screen.width / 2f, d.y / unitsPerPixel + Screen.height / 2f, d.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return transform.position + new Vector3((s.x - Screen.width / 2f) * unitsPerPixel, (s.y - Screen.height / 2f) * unitsPerPixel, s.z);
		}
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward); }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public LightShadows shadows;
	}

	public static class RenderSettings { public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f); }
	public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, whereas Unity's Shader.Find returns null when no
		/// shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width = 2, height = 2;
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// ReadPixels and Apply do nothing here, so no screen pixels are copied, unlike Unity.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
		byte[] png = new byte[0];
		/// <summary>A PNG keeps its bytes and takes its size from its header; no pixels are decoded here.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is accepted here and no pixels are decoded, whereas Unity's LoadImage
			// also reads JPG and fills the texture's pixels.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			png = data;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
		public byte[] EncodeToPNG() { return png; }
	}
	public class Sprite : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; values = new Dictionary<string, object>(source.values); }
		public Material() { }
		T get<T>(string key) { return values.TryGetValue(key, out object v) ? (T)v : default(T); }
		public Color color { get { return values.ContainsKey("_Color") ? get<Color>("_Color") : Color.white; } set { values["_Color"] = value; } }
		public Texture mainTexture { get { return get<Texture>("_MainTex"); } set { values["_MainTex"] = value; } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return get<float>(name); }
		public void SetColor(string name, Color value) { values[name] = value; }
		public Color GetColor(string name) { return get<Color>(name); }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public Texture GetTexture(string name) { return get<Texture>(name); }
		public Vector2 GetTextureScale(string name) { return values.ContainsKey(name + "_Scale") ? get<Vector2>(name + "_Scale") : Vector2.one; }
		public void SetTextureScale(string name, Vector2 value) { values[name + "_Scale"] = value; }
		public void SetTextureOffset(string name, Vector2 value) { values[name + "_ST"] = value; }
	}

	public class Renderer : Component
	{
		Material materialValue;
		public bool enabled = true;
		public Material material { get { return materialValue ?? (materialValue = new Material()); } set { materialValue = value; } }
		/// <summary>
		/// material and sharedMaterial give the same object here, whereas Unity's material getter
		/// makes a per-renderer copy of the shared one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public int sortingOrder;
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingLayerID;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	[Serializable] public class GUIStyle { public int fontSize; }

	/// <summary>Records the triggers and values the game sets; there are no animation clips to play.</summary>
	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public void SetTrigger(string name) { triggers.Add(name); parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void Play(string state) { triggers.Add(state); }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>Reports the sounds it plays; there is no audio device.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }
		public void Play()
		{
			isPlaying = true;
			if (!mute) EngineHost.output("[sound] " + (clip != null ? clip.name : name));
		}
		public void PlayOneShot(AudioClip c) { if (!mute) EngineHost.output("[sound] " + c?.name); }
		/// <summary>
		/// volumeScale is ignored in this stub, whereas Unity scales the shot's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public static class Caching { public static bool ready { get { return true; } } }

	/// <summary>There is no Java here: calls are recorded and answer default values.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> calls = new List<string>();
		public readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void Call(string method, params object[] args) { calls.Add(className + "." + method); }
		public T Call<T>(string method, params object[] args) { calls.Add(className + "." + method); return default(T); }
		public void CallStatic(string method, params object[] args) { calls.Add(className + "." + method); }
		public T CallStatic<T>(string method, params object[] args) { calls.Add(className + "." + method); return default(T); }
		public T GetStatic<T>(string field) { calls.Add(className + "." + field); return default(T); }
		public T Get<T>(string field) { return default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
