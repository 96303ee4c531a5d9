// Stand-in for the Vungle ads SDK: no ad is available unless test code sets Vungle.available.
using System;
using UnityEngine;

public static class Vungle {
	public static bool available;

	public static event Action onCachedAdAvailableEvent;
	public static event Action<double, double> onAdViewedEvent;

	public static void init(string androidAppId, string iosAppId, string windowsAppId) {
		Engine.Post(() => {
			if (available) onCachedAdAvailableEvent?.Invoke();
		});
	}

	public static bool isAdvertAvailable() { return available; }

	public static void playAd(bool incentivized, string user, int orientation) {
		Engine.Print("vungle ad shown");
		Engine.Post(() => onAdViewedEvent?.Invoke(30.0, 30.0));
	}
}
