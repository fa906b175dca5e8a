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

	/// <summary>Clicks the active button (or toggle) whose handler or name is given.</summary>
	public static bool Press(string name)
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			if (!go.activeInHierarchy) continue;
			UIButtonMessage msg = go.GetComponent<UIButtonMessage>();
			UIButton button = go.GetComponent<UIButton>();
			bool match = go.name == name || msg != null && msg.functionName == name || button != null && button.onClick.Any(d => d.methodName == name);
			if (!match || msg == null && button == null && go.GetComponent<UIToggle>() == null) continue;
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			return true;
		}
		return false;
	}

	public static void Add(string text, Func<bool> tryRun) { actions.Enqueue(new Action { text = text, tryRun = tryRun }); }

	public static void Parse(string option, string value)
	{
		string[] parts = value.Split('@');
		float at = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 0f;
		Func<bool> due = () => Time.time >= at;
		switch (option)
		{
			case "--press": Add("press " + parts[0], () => due() && Press(parts[0])); break;
			case "--swipe":
				float dir = parts[0] == "left" ? -1f : 1f;
				Add("swipe " + parts[0], () => { if (!due()) return false; Input.PulseAxis("Horizontal", dir); return true; });
				break;
			case "--back": Add("back", () => { if (!due()) return false; Input.PressKey(KeyCode.Escape); return true; }); break;
			case "--wait":
				float until = -1;
				Add("wait " + value, () => { if (until < 0) until = Time.time + float.Parse(value, CultureInfo.InvariantCulture); return Time.time >= until; });
				break;
			default: throw new ArgumentException("unknown option " + option);
		}
	}

	/// <summary>A player takes a moment between two actions.</summary>
	public const float reaction = 0.3f;
	static float nextActionAt;

	/// <summary>Runs the next action if it can, and prints what newly came on screen.</summary>
	public static void Frame()
	{
		if (actions.Count > 0 && Time.realtimeSinceStartup >= nextActionAt && actions.Peek().tryRun())
		{
			EngineHost.output("[player] " + actions.Dequeue().text);
			nextActionAt = Time.realtimeSinceStartup + reaction;
		}
		foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType<UIPanel>())
		{
			if (!shown.Add(panel)) continue;
			UIMCSMessageBox box = panel.GetComponent<UIMCSMessageBox>();
			if (box == null) { EngineHost.output("[shown] " + panel.name); continue; }
			string buttons = string.Join(" ", box.GetComponentsInChildren<UIImageButton>().Select(b => "[" + b.GetComponentInChildren<UILabel>().text + "]"));
			EngineHost.output("[box] " + (box.lblTitle != null ? box.lblTitle.text : "") + " | " + (box.lblBody != null ? box.lblBody.text : "") + " " + buttons);
		}
		shown.RemoveWhere(o => !o || !((UIPanel)o).gameObject.activeInHierarchy);
	}
}
