// Stand-in for the Google Mobile Ads plugin (InterstitialAd, BannerView, AdRequest, AdSize): loads nothing,
// so IsLoaded() is false and no ad event ever fires; Show prints. The plugin's other files stay in src/GoogleMobileAds.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
	}

	public class BannerView
	{
	}

	public class InterstitialAd
	{
		string adUnitId;

		// No ad loads, so the closed event has nothing to report.
		public event EventHandler<EventArgs> AdClosed { add { } remove { } }

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
		}

		public bool IsLoaded()
		{
			return false;
		}

		public void Show()
		{
			Debug.Log("InterstitialAd.Show: " + adUnitId + " (no ad loaded)");
		}
	}
}
