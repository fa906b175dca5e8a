// Stand-in for HOTween (Holoville's tween library) and GEAnimNGUI: tweens of a Vector3 field or property
// that run over frames on a hidden driver and call their OnComplete callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	using Holoville.HOTween.Core;

	public enum EaseType { Linear, EaseOutBounce, EaseOutBack }

	public class TweenParms
	{
		internal string property;
		internal Vector3 value;
		internal EaseType easeType = EaseType.EaseOutBack;
		internal TweenDelegate.TweenCallback onComplete;
		/// <summary>
		/// endValue is cast to Vector3, so this stub tweens only Vector3 fields or properties;
		/// HOTween's Prop also takes other value types.
		/// </summary>
		public TweenParms Prop(string p, object endValue) { property = p; value = (Vector3)endValue; return this; }
		public TweenParms Ease(EaseType e) { easeType = e; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
	}

	public static class HOTween
	{
		sealed class Tween
		{
			public object target;
			public TweenParms parms;
			public float duration, elapsed, amplitude;
			public Vector3 from;
			public bool shake;
		}

		/// <summary>Runs the tweens every frame; lives for the whole program.</summary>
		sealed class Driver : MonoBehaviour
		{
			void Update()
			{
				foreach (Tween t in tweens.ToArray())
				{
					if (t.target is UnityEngine.Object o && !o) { tweens.Remove(t); continue; }
					t.elapsed += Time.deltaTime;
					float p = Mathf.Clamp01(t.elapsed / t.duration);
					Vector3 v = t.shake
						? t.from + t.parms.value * (t.amplitude * (1 - p) * Mathf.Sin(p * 40f) / 5f)
						: t.from + (t.parms.value - t.from) * ease(t.parms.easeType, p);
					set(t.target, t.parms.property, p >= 1 ? (t.shake ? t.from : t.parms.value) : v);
					if (p < 1) continue;
					tweens.Remove(t);
					t.parms.onComplete?.Invoke();
				}
			}
		}

		static readonly List<Tween> tweens = new List<Tween>();
		static Driver driver;

		static float ease(EaseType type, float t)
		{
			switch (type)
			{
				case EaseType.EaseOutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
				case EaseType.EaseOutBounce:
					if (t < 1 / 2.75f) return 7.5625f * t * t;
					if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
				default: return t;
			}
		}

		static MemberInfo member(object target, string name) { return (MemberInfo)target.GetType().GetProperty(name) ?? target.GetType().GetField(name); }
		static Vector3 get(object target, string name)
		{
			MemberInfo m = member(target, name);
			return (Vector3)(m is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)m).GetValue(target));
		}
		static void set(object target, string name, Vector3 v)
		{
			MemberInfo m = member(target, name);
			if (m is PropertyInfo p) p.SetValue(target, v); else ((FieldInfo)m).SetValue(target, v);
		}

		static void add(Tween t)
		{
			if (!driver)
			{
				driver = new GameObject("HOTween").AddComponent<Driver>();
				UnityEngine.Object.DontDestroyOnLoad(driver.gameObject);
			}
			t.from = get(t.target, t.parms.property);
			tweens.Add(t);
		}

		/// <summary>
		/// To returns nothing here, while HOTween's To returns the Tweener it creates.
		/// </summary>
		public static void To(object target, float duration, TweenParms parms) { add(new Tween { target = target, duration = duration, parms = parms }); }

		/// <summary>Shakes the property around its value by the given offset, ending where it began.</summary>
		public static void Shake(object target, float duration, TweenParms parms, float amplitude, float period)
		{
			// period is ignored in this stub; the wobble's frequency is fixed in Driver.Update
			// instead.
			add(new Tween { target = target, duration = duration, parms = parms, amplitude = amplitude, shake = true });
		}
	}
}

/// <summary>Moves a panel in from an offset back to where it stands.</summary>
public class GEAnimNGUI : MonoBehaviour
{
	public Vector3 moveInFrom = new Vector3(0, -800, 0);
	public float time = 0.3f;
	public void MoveIn()
	{
		Vector3 at = transform.localPosition;
		transform.localPosition = at + moveInFrom;
		Holoville.HOTween.HOTween.To(transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", at).Ease(Holoville.HOTween.EaseType.EaseOutBack));
	}
}
