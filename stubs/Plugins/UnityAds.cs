// Stand-in for the Unity Ads plugin (UnityEngine.Advertisements): supported, one blank ad ready
// after Initialize, and showing it finishes at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported { get { return true; } }

		public static bool allowPrecache { get; set; }

		public static void Initialize(string gameId, bool testMode) { initialized = true; }

		public static bool isReady(string zoneId = null) { return initialized; }

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			if (options != null && options.resultCallback != null)
				Engine.Later(() => options.resultCallback(ShowResult.Finished));
		}
	}
}
