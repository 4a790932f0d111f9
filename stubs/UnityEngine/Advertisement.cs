// A plain stand-in for Unity's ad service: no ad is fetched or shown. Its rewarded video is a
// blank placeholder that needs no download, so it is ready at once and plays to its end.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return true; }

		/// <summary>Reports how the showing ended.</summary>
		public static void Show(string placementId)
		{
			Engine.Say("video " + placementId + " finished");
		}
	}
}
