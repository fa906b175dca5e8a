// Stand-in for NGUI (Tasharen's UI toolkit): widgets hold their values, grids and tables lay their
// children out, buttons and toggles answer OnClick as UICamera would send it. No rendering.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A method on a behaviour, wired in the inspector (onClick, onChange); a parameter may be bound to
/// a field or property of another component, read when the delegate runs.
/// </summary>
[System.Serializable]
public class EventDelegate
{
	[System.Serializable]
	public class Parameter
	{
		public Component obj;
		public string member;
		public object value { get { var t = obj.GetType(); return (object)t.GetProperty(member)?.GetValue(obj) ?? t.GetField(member)?.GetValue(obj); } }
	}

	public MonoBehaviour target;
	public string methodName;
	public Parameter[] parameters = new Parameter[0];
	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToList())
		{
			if (d.target == null) continue;
			var m = d.target.GetType().GetMethod(d.methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy);
			if (m != null) m.Invoke(m.IsStatic ? null : d.target, d.parameters.Select(p => p.value).ToArray());
		}
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
	public Bounds CalculateBounds() { return NGUIMath.CalculateAbsoluteWidgetBounds(transform); }
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;
	public string normalSprite;
	public static UIButton current;
	void OnClick()
	{
		if (!isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

/// <summary>The maker's button with a title label under it.</summary>
public class UIImageButton : MonoBehaviour
{
	public bool isEnabled = true;
	public void setTitle(string title)
	{
		UILabel label = GetComponentInChildren<UILabel>(true);
		if (label != null) label.text = title;
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	static readonly List<UIToggle> all = new List<UIToggle>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public int group;
	public bool optionCanBeNone;
	public bool startsActive;
	/// <summary>Unset until a value is given (before or after Awake and Start): startsActive till then.</summary>
	bool? state;

	public bool value { get { return state ?? startsActive; } set { Set(value, true); } }
	public bool isChecked { get { return value; } set { this.value = value; } }

	void Awake() { all.Add(this); }
	void OnDestroy() { all.Remove(this); }

	public void Set(bool newState, bool notify = true)
	{
		if (value == newState) return;
		if (!newState && group != 0 && !optionCanBeNone && all.All(t => t == this || t.group != group || !t.value)) return;
		state = newState;
		if (newState && group != 0)
			foreach (UIToggle t in all.ToList()) if (t != this && t.group == group) t.Set(false, notify);
		if (!notify) return;
		UIToggle previous = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = previous;
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement;
	public float cellWidth = 200f, cellHeight = 200f;
	public int maxPerLine;
	public bool hideInactive = true;

	/// <summary>Places the active children in rows (or columns) of maxPerLine cells.</summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (hideInactive && !child.gameObject.activeSelf) continue;
			int line = maxPerLine > 0 ? i / maxPerLine : 0, cell = maxPerLine > 0 ? i % maxPerLine : i;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cell * cellWidth, -line * cellHeight, child.localPosition.z)
				: new Vector3(line * cellWidth, -cell * cellHeight, child.localPosition.z);
			i++;
		}
	}
}

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public float cellHeight = 100f, cellWidth = 100f;

	/// <summary>Places the active children in a table of the given columns (0: one row).</summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int col = columns > 0 ? i % columns : i, row = columns > 0 ? i / columns : 0;
			// Every child takes a fixed cellWidth by cellHeight slot here, whereas NGUI's UITable
			// sizes its rows and columns from the children's bounds.
			child.localPosition = new Vector3(col * (cellWidth + 2 * padding.x), -row * (cellHeight + 2 * padding.y), child.localPosition.z);
			i++;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public Vector3 startPosition;
	void Awake() { startPosition = transform.localPosition; }
	/// <summary>
	/// This stub just restores the local position seen in Awake, whereas NGUI's ResetPosition
	/// places the view from its content's bounds.
	/// </summary>
	public void ResetPosition() { transform.localPosition = startPosition; }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIProgressBar : MonoBehaviour
{
	float current;
	public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
	public float sliderValue { get { return value; } set { this.value = value; } }
}

public class UISpriteAnimation : MonoBehaviour
{
	public bool isPlaying { get; private set; }
	/// <summary>
	/// Play and Pause only flip the flag here and no sprite frames change, whereas NGUI's
	/// UISpriteAnimation cycles the sprite's frames.
	/// </summary>
	public void Play() { isPlaying = true; }
	public void Pause() { isPlaying = false; }
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	void OnClick()
	{
		GameObject to = target != null ? target : gameObject;
		to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// This stub never moves its object, whereas NGUI's UIFollowTarget positions it over target each
/// frame.
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
}

/// <summary>Floating texts over a target; each shows for its time, then goes.</summary>
public class HUDText : MonoBehaviour
{
	public readonly List<(string text, Color color, float until)> entries = new List<(string, Color, float)>();
	public UIFollowTarget followTarget { get { return GetComponent<UIFollowTarget>(); } }
	public void Add(object obj, Color c, float stayDuration)
	{
		entries.Add((obj + "", c, Time.time + stayDuration));
		EngineHost.output("[hud] " + obj);
	}
	void Update() { entries.RemoveAll(e => Time.time > e.until); }
}

/// <summary>Types its label's text at charsPerSecond, then runs onFinished.</summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float started = -1;
	public void ResetToBeginning() { started = Time.time; }
	void Update()
	{
		UILabel label = GetComponent<UILabel>();
		// The label's text is never cut back here: it stays whole, and this only times when it
		// would be fully typed, whereas NGUI's effect reveals it bit by bit.
		if (started < 0 || label == null || (Time.time - started) * charsPerSecond < label.text.Length) return;
		started = -1;
		EventDelegate.Execute(onFinished);
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = prefab.transform.localPosition;
		go.layer = parent.layer;
		return go;
	}
	/// <summary>
	/// This body is empty in the stub, whereas NGUI's BringForward raises the widgets' depth.
	/// </summary>
	public static void BringForward(GameObject go) { }
	public static Camera FindCameraForLayer(int layer)
	{
		return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => (c.cullingMask & (1 << layer)) != 0);
	}
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null) return found;
		}
		return null;
	}
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

public static class NGUIMath
{
	/// <summary>Bounds around the positions of the widgets under the transform.</summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
	{
		UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>();
		var b = new Bounds(widgets.Length > 0 ? widgets[0].transform.position : t.position, Vector3.zero);
		foreach (UIWidget w in widgets) b.Encapsulate(w.transform.position);
		return b;
	}
}
