// A plain stand-in for Unity's ad service: no ads are fetched or shown. Its rewarded video is a
// blank placeholder that is ready at once, and Show reports how the showing ended.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return true; }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
			Engine.Say("video " + placementId + ": " + result);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
