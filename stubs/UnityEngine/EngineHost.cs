// The engine stand-in's own API for the host program and the tests (not part of Unity): the scene
// registry, the frame loop in Unity's order (Start, FixedUpdate, physics, Update, Invoke, coroutines,
// LateUpdate, end of frame, Destroy, scene load) and the life cycle of behaviours.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		public enum Phase { Fixed, Update, EndOfFrame }
		internal sealed class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }
		internal static readonly object nextFrame = new object();

		/// <summary>Length of one frame in seconds (scaled by Time.timeScale for game time).</summary>
		public const float frameStep = 0.02f;
		/// <summary>Where the host prints what the player would see; Debug.Log only when verbose.</summary>
		public static Action<string> output = Console.WriteLine;
		public static bool verbose;
		/// <summary>Exceptions and errors the game logged, for the host and the tests to read.</summary>
		public static readonly List<string> errors = new List<string>();

		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static readonly List<Action> reported = new List<Action>();
		static int deferDepth;
		internal static bool buildingAsset;
		static int pendingLoad = -1;
		static AsyncOperation pendingOperation;

		/// <summary>Clears every object, scene and setting, as a new start of the program.</summary>
		public static void Reset(string persistentDataPath)
		{
			// As at the end of a program: every object is disabled and destroyed.
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) destroyNow(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
			scenes.Clear(); deferred.Clear(); errors.Clear(); reported.Clear();
			deferDepth = 0; pendingLoad = -1; pendingOperation = null; loadCount = 0;
			Time.reset();
			Input.reset();
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Application.reset(persistentDataPath);
			PlayerPrefs.load();
		}

		public static int RegisterScene(string name, Action build)
		{
			scenes.Add((name, build));
			return scenes.Count - 1;
		}
		public static int sceneCount { get { return scenes.Count; } }
		/// <summary>How many scene loads there have been (a reload of the same scene counts).</summary>
		public static int loadCount { get; private set; }
		internal static int sceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
		internal static string sceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : null; }

		/// <summary>Builds a template (prefab) that is not in the scene and only lives through Instantiate.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			bool was = buildingAsset;
			buildingAsset = true;
			try { return build(); } finally { buildingAsset = was; }
		}

		public static void LoadScene(string name) { LoadScene(sceneIndex(name)); }
		public static void LoadScene(int index) { requestLoad(index); processLoad(); }

		internal static AsyncOperation requestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Scene (" + index + ") couldn't be loaded because it has not been added to the build settings");
				return new AsyncOperation();
			}
			pendingLoad = index;
			return pendingOperation = new AsyncOperation();
		}

		static void processLoad()
		{
			if (pendingLoad < 0) return;
			int index = pendingLoad;
			AsyncOperation op = pendingOperation;
			pendingLoad = -1;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) destroyNow(go);
			Application.loadedLevel = index;
			loadCount++;
			Application.loadedLevelName = scenes[index].name;
			Time.levelLoadTime = Time.time;
			output("[scene] " + scenes[index].name + " loaded (build index " + index + ")");
			using (deferLifeCycle()) guard(null, scenes[index].build);
			foreach (MonoBehaviour mb in behaviours.ToList()) if (mb.awoken && !mb.destroyed) call(mb, "OnLevelWasLoaded", index);
			if (op != null) op.isDone = true;
		}

		/// <summary>Runs whole frames.</summary>
		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) frame(); }
		/// <summary>Runs frames for this much unscaled time.</summary>
		public static void Run(float seconds) { Step(Math.Max(1, (int)Math.Round(seconds / frameStep))); }
		/// <summary>Runs frames until the condition holds; false if it did not within the time.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f)
		{
			for (float t = 0; t < maxSeconds; t += frameStep)
			{
				if (condition()) return true;
				frame();
			}
			return condition();
		}

		/// <summary>For the SDK stand-ins: what an SDK reports later (an ad closing) runs at the next frame.</summary>
		internal static void later(Action action) { reported.Add(action); }

		static void frame()
		{
			Time.advance();
			foreach (Action action in reported.ToList()) { reported.Remove(action); action(); }
			runStarts();
			if (Time.timeScale > 0)
			{
				forEachRunning("FixedUpdate");
				Physics.simulate();
				resume(Phase.Fixed);
			}
			runStarts();
			forEachRunning("Update");
			runInvokes();
			resume(Phase.Update);
			forEachRunning("LateUpdate");
			resume(Phase.EndOfFrame);
			processDestroys();
			Input.endFrame();
			processLoad();
			processDestroys();
		}

		static void runStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
			{
				if (mb.started || !mb.awoken || mb.destroyed || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				call(mb, "Start", null);
			}
		}

		static void forEachRunning(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) call(mb, message, null);
		}

		static void runInvokes()
		{
			foreach (Invocation inv in invokes.ToList())
			{
				if (!invokes.Contains(inv) || Time.time < inv.at) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
				if (inv.owner.gameObject.activeInHierarchy || inv.repeat <= 0) call(inv.owner, inv.method, null);
			}
		}

		static void resume(Phase phase)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.ready(phase)) c.advance();
			coroutines.RemoveAll(c => c.done);
		}

		static void call(MonoBehaviour mb, string message, object arg)
		{
			var m = Messages.find(mb.GetType(), message);
			if (m != null && (m.GetParameters().Length == 0 || arg != null)) Messages.invoke(mb, m, arg);
		}

		internal static void guard(Object context, Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.LogException(e);
			}
		}

		/// <summary>Whether every running behaviour on the object and its parents has had its Start.</summary>
		public static bool Started(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.live)
					if (c is MonoBehaviour mb && mb.isActiveAndEnabled && !mb.started) return false;
			return true;
		}

		internal static IEnumerable<GameObject> liveObjects() { return objects.Where(g => !g.destroyed).ToList(); }

		internal static void register(GameObject go) { if (!go.isAsset) objects.Add(go); }

		internal sealed class Deferral : IDisposable
		{
			public void Dispose()
			{
				if (--deferDepth > 0) return;
				List<MonoBehaviour> batch = deferred.ToList();
				deferred.Clear();
				foreach (MonoBehaviour mb in batch)
					if (!mb.destroyed && mb.gameObject.activeInHierarchy) { awake(mb); enable(mb); }
			}
		}
		/// <summary>While open, new behaviours wait for Awake until their fields are set (scene load, Instantiate).</summary>
		internal static IDisposable deferLifeCycle() { deferDepth++; return new Deferral(); }

		internal static void componentAdded(Component c)
		{
			if (c.gameObject.isAsset || !(c is MonoBehaviour mb)) return;
			behaviours.Add(mb);
			if (deferDepth > 0) deferred.Add(mb);
			else if (mb.gameObject.activeInHierarchy) { awake(mb); enable(mb); }
		}

		static void awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			call(mb, "Awake", null);
		}
		static void enable(MonoBehaviour mb)
		{
			if (mb.onEnableCalled || !mb.enabled || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.onEnableCalled = true;
			call(mb, "OnEnable", null);
		}
		static void disable(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			call(mb, "OnDisable", null);
		}

		internal static void enabledChanged(MonoBehaviour mb, bool value)
		{
			if (deferred.Contains(mb)) return;
			if (value) { awake(mb); enable(mb); } else disable(mb);
		}

		internal static void activeChanged(GameObject go, bool nowActive)
		{
			if (go.isAsset) return;
			foreach (Component c in go.live.ToList())
			{
				if (!(c is MonoBehaviour mb) || deferred.Contains(mb)) continue;
				if (nowActive) { awake(mb); enable(mb); }
				else { disable(mb); stopCoroutines(mb); }
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) activeChanged(child.gameObject, nowActive);
		}

		internal static void stopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)mb) c.done = true;
		}

		internal static void scheduleDestroy(Object obj, float delay) { destroyQueue.Add((obj, Time.time + delay)); }

		static void processDestroys()
		{
			foreach (var entry in destroyQueue.ToList())
			{
				if (Time.time < entry.at) continue;
				destroyQueue.Remove(entry);
				if (entry.obj) destroyNow(entry.obj);
			}
		}

		internal static void destroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) destroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) destroyNow(c);
				go.transform.parent?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					disable(mb);
					stopCoroutines(mb);
					invokes.RemoveAll(i => i.owner == (object)mb);
					if (mb.awoken) call(mb, "OnDestroy", null);
					behaviours.Remove(mb);
				}
				c.destroyed = true;
				if (!(c is Transform)) c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
	}
}
