// The host's input and screen: plays the command line's actions as a player would (each waits
// until what it needs is on screen) and prints the boxes and panels that appear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>One player action: it runs once ready returns true.</summary>
	public sealed class Action
	{
		public string text;
		public Func<bool> tryRun;
	}

	public static readonly Queue<Action> actions = new Queue<Action>();
	static readonly HashSet<UnityEngine.Object> shown = new HashSet<UnityEngine.Object>();

	/// <summary>
	/// Clicks the active button (or toggle) whose handler or name is given; the newest is on top. A
	/// path picks one item of a list ("goldbar 3/onBuyGoldbar"): the names before the last are those
	/// of its parents. False while the button or its handler's object has not started.
	/// </summary>
	public static bool Press(string name)
	{
		string[] path = name.Split('/');
		string last = path[path.Length - 1];
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>().Reverse())
		{
			UIButtonMessage msg = go.GetComponent<UIButtonMessage>();
			UIButton button = go.GetComponent<UIButton>();
			// A disabled button's collider is off: no touch reaches it.
			if (!go.activeInHierarchy || button != null && !button.isEnabled) continue;
			bool match = go.name == last || msg != null && msg.functionName == last || button != null && button.onClick.Any(d => d.methodName == last);
			if (!match || msg == null && button == null && go.GetComponent<UIToggle>() == null || !under(go.transform.parent, path)) continue;
			if (!EngineHost.Started(go) || msg != null && msg.target != null && !EngineHost.Started(msg.target)) return false;
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			return true;
		}
		return false;
	}

	/// <summary>Whether the path's names before its last are those of t and its parents, in order.</summary>
	static bool under(Transform t, string[] path)
	{
		int i = path.Length - 2;
		for (; i >= 0 && t != null; t = t.parent) if (t.name == path[i]) i--;
		return i < 0;
	}

	/// <summary>A new start of the program: no actions queued, nothing seen yet.</summary>
	public static void Clear()
	{
		actions.Clear();
		shown.Clear();
		texts.Clear();
		nextActionAt = 0;
		level = -1;
		steeredAt = -1;
	}

	public static void Add(string text, Func<bool> tryRun) { actions.Enqueue(new Action { text = text, tryRun = tryRun }); }

	public static void Parse(string option, string value)
	{
		string[] parts = value.Split('@');
		float at = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 0f;
		Func<bool> due = () => Time.time >= at;
		switch (option)
		{
			// Nothing can be pressed while the scene change's cover is over the screen.
			case "--press": Add("press " + parts[0], () => due() && UnityEngine.Object.FindObjectOfType<SceneLoadingEffector>() == null && Press(parts[0])); break;
			case "--swipe":
				float dir = parts[0] == "left" ? -1f : 1f;
				Add("swipe " + parts[0], () => { if (!due()) return false; Input.PulseAxis("Horizontal", dir); return true; });
				break;
			case "--steer":
				int turns = int.Parse(parts[0]);
				Add("steer through " + turns + " corners", () => steer(ref turns));
				break;
			case "--back": Add("back", () => { if (!due()) return false; Input.PressKey(KeyCode.Escape); return true; }); break;
			case "--wait":
				float until = -1;
				Add("wait " + value, () => { if (until < 0) until = Time.time + float.Parse(value, CultureInfo.InvariantCulture); return Time.time >= until; });
				break;
			default: throw new ArgumentException("unknown option " + option);
		}
	}

	/// <summary>
	/// Watches the ball as a player does: at the middle of a corner block (no block ahead) it swipes
	/// left; done after the given number of corners.
	/// </summary>
	static float steeredAt = -1f;

	static bool steer(ref int turns)
	{
		Ball ball = Ball.instance;
		if (ball == null || ball.Phase != 2 || Time.time < steeredAt + 0.2f) return false;
		Vector3 p = ball.transform.position;
		Vector3 ahead = ball.dir == Ball.DIR.left ? Vector3.forward : Vector3.right;
		float along = ball.dir == Ball.DIR.left ? p.z : p.x;
		bool centred = Mathf.Abs(along - Mathf.Round(along)) < 0.08f;
		if (centred && !Physics.Raycast(new Vector3(Mathf.Round(p.x), 2f, Mathf.Round(p.z)) + ahead, Vector3.down, out RaycastHit hit, 3f))
		{
			Input.PulseAxis("Horizontal", -1f);
			steeredAt = Time.time;
			EngineHost.output("[player] swipe left at " + p);
			turns--;
		}
		return turns <= 0;
	}

	static readonly Dictionary<Component, (string text, int frames, bool printed)> texts = new Dictionary<Component, (string, int, bool)>();

	/// <summary>Prints a label or text mesh once its text has settled for a few frames.</summary>
	static void watch(Component c, string text)
	{
		texts.TryGetValue(c, out var seen);
		if (seen.text != text) { texts[c] = (text, 0, false); return; }
		if (seen.printed || ++seen.frames < 10) { texts[c] = seen; return; }
		texts[c] = (text, seen.frames, true);
		if (!string.IsNullOrEmpty(text)) EngineHost.output("[text] " + c.name + ": " + text);
	}

	/// <summary>A player takes a moment between two actions.</summary>
	public const float reaction = 0.3f;
	static float nextActionAt;

	/// <summary>Runs the next action if it can, and prints what newly came on screen.</summary>
	static int level = -1;

	public static void Frame()
	{
		// A scene just loaded has not drawn its first frame yet: nothing of it can be pressed, and
		// its panels are the scene itself rather than something that came up.
		bool loaded = level != EngineHost.loadCount;
		level = EngineHost.loadCount;
		foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType<UIPanel>())
		{
			if (!shown.Add(panel) || loaded && panel.GetComponent<UIMCSMessageBox>() == null) continue;
			UIMCSMessageBox box = panel.GetComponent<UIMCSMessageBox>();
			if (box == null) { EngineHost.output("[shown] " + panel.name); continue; }
			string buttons = string.Join(" ", box.GetComponentsInChildren<UIImageButton>().Select(b => "[" + b.GetComponentInChildren<UILabel>().text + "]"));
			EngineHost.output("[box] " + (box.lblTitle != null ? box.lblTitle.text : "") + " | " + (box.lblBody != null ? box.lblBody.text : "") + " " + buttons);
		}
		shown.RemoveWhere(o => !o || !((UIPanel)o).gameObject.activeInHierarchy);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>()) if (label.GetComponentInParent<UIImageButton>() == null) watch(label, label.text);
		foreach (TextMesh mesh in UnityEngine.Object.FindObjectsOfType<TextMesh>()) if (mesh.GetComponent<Renderer>() == null || mesh.GetComponent<Renderer>().enabled) watch(mesh, mesh.text);
		if (!loaded && actions.Count > 0 && Time.realtimeSinceStartup >= nextActionAt && actions.Peek().tryRun())
		{
			EngineHost.output("[player] " + actions.Dequeue().text);
			nextActionAt = Time.realtimeSinceStartup + reaction;
		}
	}
}
