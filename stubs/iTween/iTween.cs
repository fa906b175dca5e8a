// Stand-in for iTween (Pixelplacement's tween library): each tween is a component on its object that
// runs over frames, sends its onupdate value and its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Value, MoveFrom, MoveBy, FadeFrom }
	Kind kind;
	Hashtable args;
	float duration, elapsed;
	double from, to;
	Vector3 start, end;
	bool local, loop;

	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	static iTween launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.local = args.Contains("islocal") && (bool)args["islocal"];
		t.loop = args.Contains("looptype") && (string)args["looptype"] != "none";
		return t;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = launch(target, args, Kind.Value);
		t.from = Convert.ToDouble(args["from"]);
		t.to = Convert.ToDouble(args["to"]);
	}

	/// <summary>Jumps to the given x/y/z, then moves back to where the object stood.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween t = launch(target, args, Kind.MoveFrom);
		t.end = t.position;
		t.start = t.end;
		for (int k = 0; k < 3; k++)
			if (args.Contains("xyz".Substring(k, 1))) t.start[k] = Convert.ToSingle(args["xyz".Substring(k, 1)]);
		t.position = t.start;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween t = launch(target, args, Kind.MoveBy);
		t.start = t.position;
		t.end = t.start;
		for (int k = 0; k < 3; k++)
			if (args.Contains("xyz".Substring(k, 1))) t.end[k] += Convert.ToSingle(args["xyz".Substring(k, 1)]);
	}

	public static void FadeFrom(GameObject target, Hashtable args)
	{
		iTween t = launch(target, args, Kind.FadeFrom);
		t.from = args.Contains("alpha") ? Convert.ToDouble(args["alpha"]) : 0;
		t.to = 1;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
	}

	Vector3 position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	/// <summary>Ease curves by iTween's names; easeOutExpo is iTween's default.</summary>
	static float ease(string name, float t)
	{
		switch (name)
		{
			case "linear": return t;
			case "easeInQuad": return t * t;
			case "spring": return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			default: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
		}
	}

	void Update()
	{
		elapsed += args.Contains("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
		float p = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		float e = ease(args.Contains("easetype") ? (string)args["easetype"] : "easeOutExpo", p);
		if (p >= 1) e = 1;
		switch (kind)
		{
			case Kind.Value:
				GameObject receiver = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
				if (args.Contains("onupdate")) receiver.SendMessage((string)args["onupdate"], from + (to - from) * e, SendMessageOptions.DontRequireReceiver);
				break;
			case Kind.MoveFrom:
			case Kind.MoveBy:
				position = start + (end - start) * e;
				break;
		}
		if (p < 1) return;
		if (loop) { elapsed = 0; return; }
		Destroy(this);
		if (args.Contains("oncomplete"))
		{
			GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>A tween set up in the inspector: Play starts it, Stop ends it.</summary>
public class iTweenEvent : MonoBehaviour
{
	public Vector3 moveBy = new Vector3(0, 10, 0);
	public float time = 0.5f;
	public void Play() { iTween.MoveBy(gameObject, iTween.Hash("x", moveBy.x, "y", moveBy.y, "time", time, "islocal", true, "looptype", "pingPong")); }
	public void Stop() { iTween.Stop(gameObject); }
}
