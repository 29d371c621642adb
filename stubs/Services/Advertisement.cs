// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): a video ad is always ready; showing
// one prints and reports it as watched to the end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
		/// <summary>Pause the game while the ad plays; the ad here takes no time.</summary>
		public bool pause;
	}

	public static class Advertisement {
		public static bool isReady(string zoneId) { return true; }

		public static void Show(string zoneId, ShowOptions options) {
			Engine.Print("[Unity Ads] video ad shown (zone " + (zoneId ?? "default") + ")");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
