// Stand-in for the Tapjoy SDK: a placement's content loads when requested; shown, a rewarded video
// closes at the next frame and reports itself watched.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static bool IsConnected { get { return true; } }
		public static event Action OnVideoComplete;
		internal static void videoComplete() { OnVideoComplete?.Invoke(); }
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess, OnContentReady, OnContentShow, OnContentDismiss;
		public static event Action<TJPlacement, string> OnRequestFailure;
		readonly string name;
		bool ready;
		TJPlacement(string name) { this.name = name; }
		public static TJPlacement CreatePlacement(string name) { return new TJPlacement(name); }
		public void RequestContent()
		{
			ready = true;
			OnRequestSuccess?.Invoke(this);
			OnContentReady?.Invoke(this);
		}
		public bool IsContentReady() { return ready; }
		public bool IsContentAvailable() { return ready; }
		public void ShowContent()
		{
			if (!ready) return;
			ready = false;
			EngineHost.output("[video ad] tapjoy " + name);
			OnContentShow?.Invoke(this);
			EngineHost.later(() =>
			{
				Tapjoy.videoComplete();
				OnContentDismiss?.Invoke(this);
			});
		}
	}
}
