// Stands in for Unity Ads (UnityEngine.Advertisements): a plain stand-in; supported, ready once initialized, every ad "plays" to the end.
namespace UnityEngine.Advertisements {
	public enum ShowResult { Finished, Skipped, Failed }

	public class ShowOptions {
		public System.Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		static bool initialized;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId, bool testMode) {
			initialized = true;
			Engine.Log?.Invoke("Unity Ads: initialized " + appId + (testMode ? " (test mode)" : ""));
		}

		/// <summary>
		/// Any placement id counts as ready once initialized, with no ad really loaded.
		/// </summary>
		public static bool IsReady(string placementId) { return initialized; }

		public static void Show(string placementId, ShowOptions options) {
			if (!initialized) {
				Engine.Log?.Invoke("Unity Ads: not initialized, no ad");
				options?.resultCallback?.Invoke(ShowResult.Failed);
				return;
			}
			Engine.Log?.Invoke("Unity Ads: ad shown");
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
