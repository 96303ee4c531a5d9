// Stand-in for the AdMob SDK's banner and interstitial ads: loaded on the next frame; showing prints.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class BannerView {
		public Action OnAdLoaded;

		public BannerView(string adUnitId) { }

		public void LoadAd() { Engine.Post(() => OnAdLoaded?.Invoke()); }
		public void Show() { Engine.Print("banner ad shown"); }
		public void Hide() { Engine.Print("banner ad hidden"); }
		public void Destroy() { Engine.Print("banner ad destroyed"); }
	}

	public class InterstitialAd {
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd() { Engine.Post(() => loaded = true); }
		public bool IsLoaded() { return loaded; }

		// An interstitial is shown once; it must be loaded again after.
		public void Show() {
			Engine.Print("interstitial ad shown");
			loaded = false;
		}

		public void Destroy() { loaded = false; }
	}
}
