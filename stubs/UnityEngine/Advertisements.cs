// Stand-in for the Unity ads service (UnityEngine.Advertisements). There is no ad service here: no ad
// is ever ready, and only a test's own call to SetReady makes one ready, with the result it gives.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		static bool ready;
		static ShowResult result;

		public static bool IsReady() { return ready; }
		public static bool IsReady(string placementId) { return ready; }
		public static void Show() { Show(null, null); }
		public static void Show(string placementId) { Show(placementId, null); }
		public static void Show(string placementId, ShowOptions showOptions) {
			showOptions?.resultCallback?.Invoke(ready ? result : ShowResult.Failed);
		}

		/// <summary>For tests only: makes an ad ready, or not, and what showing it ends with.</summary>
		public static void SetReady(bool isReady, ShowResult showResult) {
			ready = isReady;
			result = showResult;
		}
	}
}
