// Stand-in for Unity Ads (old API): ready once initialized; a shown ad is printed and finishes next frame.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;

		public static void Initialize(string gameId, bool testMode) { initialized = true; }

		public static bool IsReady(string placementId) { return initialized; }

		public static void Show(string placementId, ShowOptions options) {
			Engine.Print("video ad shown");
			Engine.Post(() => options.resultCallback?.Invoke(ShowResult.Finished));
		}
	}
}
