using System;
using UnityEngine;

namespace Lanlara.Util
{
	/// <summary>
	/// One ad placement of one network. While enabled it is listed with BRANELORAdsPlacementManager
	/// under its placement_id; weight sets its share when several are ready.
	/// </summary>
	public abstract class PlacementBase : MonoBehaviour
	{
		public string placement_id;
		public int weight = 1;
		public bool isShowed;
		public bool requestLoaded;

		public virtual event Action<PlacementBase> OnVideoComplete;
		public virtual event Action<PlacementBase> OnContentsShow;
		public virtual event Action<PlacementBase> OnContentsHide;

		public abstract bool isReady();
		public abstract bool canSkip();
		public abstract bool show();
		public abstract void hide();

		protected void OnEnable()
		{
			BRANELORAdsPlacementManager.register(this);
		}

		protected void OnDisable()
		{
			BRANELORAdsPlacementManager.unregister(this);
		}
	}
}
