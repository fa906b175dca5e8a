// Stand-in for Google Mobile Ads (AdMob): an ad loads when requested; shown, an interstitial closes at
// once. Nothing is drawn: the banner's state is kept for the host to show.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }
	public class AdSize { public static readonly AdSize SmartBanner = new AdSize(); }

	public class AdRequest
	{
		public class Builder { public AdRequest Build() { return new AdRequest(); } }
	}

	public class BannerView
	{
		public readonly string adUnitId;
		public bool isShown { get; private set; }
		public event EventHandler<EventArgs> AdLoaded, AdClosed;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { AdLoaded?.Invoke(this, EventArgs.Empty); }
		public void Show() { if (!isShown) EngineHost.output("[banner shown] " + adUnitId); isShown = true; }
		public void Hide() { if (isShown) EngineHost.output("[banner hidden] " + adUnitId); isShown = false; }
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> AdLoaded, AdClosed;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { loaded = true; AdLoaded?.Invoke(this, EventArgs.Empty); }
		public bool IsLoaded() { return loaded; }
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			EngineHost.output("[interstitial] " + adUnitId);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
