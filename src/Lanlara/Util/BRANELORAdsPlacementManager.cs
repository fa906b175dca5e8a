using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DorroRix;
using UnityEngine;

namespace Lanlara.Util
{
	/// <summary>
	/// Shows ads by placement id: among the enabled placements with that id that are ready, one is
	/// picked at random in proportion to its weight.
	/// </summary>
	public class BRANELORAdsPlacementManager : MonoSingletonBase<BRANELORAdsPlacementManager>
	{
		static readonly List<PlacementBase> placements = new List<PlacementBase>();
		public string userId;
		public bool isRunning;
		public int gameResultPlacementEveryRound = 3;
		int gameResultRounds;

		public override void Awake()
		{
			base.Awake();
			DontDestroyOnLoad(gameObject);
		}

		internal static void register(PlacementBase p) { if (!placements.Contains(p)) placements.Add(p); }
		internal static void unregister(PlacementBase p) { placements.Remove(p); }

		public void setUserId(string uid)
		{
			userId = uid;
		}

		/// <summary>
		/// Ads are shown only after run, once the game has started past the title.
		/// </summary>
		public void run()
		{
			isRunning = true;
		}

		PlacementBase pick(string placementId)
		{
			List<PlacementBase> ready = placements.Where(p => p != null && p.placement_id == placementId && p.isReady()).ToList();
			int total = ready.Sum(p => p.weight);
			if (total <= 0) return ready.FirstOrDefault();
			int r = UnityEngine.Random.Range(0, total);
			foreach (PlacementBase p in ready)
			{
				r -= p.weight;
				if (r < 0) return p;
			}
			return null;
		}

		/// <summary>
		/// With none ready, notifyIfNotReady tells the player so.
		/// </summary>
		public bool show(string placementId, bool notifyIfNotReady)
		{
			if (!isRunning) return false;
			PlacementBase p = pick(placementId);
			if (p == null && notifyIfNotReady) KKHomeManager.instance.alert("INFO_TITLE", "VIDEO_NOT_READY");
			return p != null && p.show();
		}

		public void hide(string placementId)
		{
			foreach (PlacementBase p in placements.Where(p => p != null && p.placement_id == placementId).ToList()) p.hide();
		}

		/// <summary>
		/// Waits (up to three seconds) for a placement with the id to be ready, shows it, then calls
		/// the callback; with none ready the callback still runs.
		/// </summary>
		public IEnumerator WaitAndShow(string placementId, Action callback)
		{
			float until = Time.realtimeSinceStartup + 3f;
			while (pick(placementId) == null && Time.realtimeSinceStartup < until) yield return null;
			PlacementBase p = pick(placementId);
			if (p != null) p.show();
			if (callback != null) callback();
		}

		/// <summary>
		/// The result placement shows after every gameResultPlacementEveryRound rounds.
		/// </summary>
		public bool needToCallGameResultPlacement()
		{
			gameResultRounds++;
			return gameResultPlacementEveryRound > 0 && gameResultRounds % gameResultPlacementEveryRound == 0;
		}
	}
}
