// Stand-in for Unity Ads, the ad service: an ad is ready and finishes, answering with the next
// frame, unless the host chose none (null), skipped or failed.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static ShowResult? next = ShowResult.Finished;
		public static bool IsReady () { return next != null; }
		public static void Show (string placementId, ShowOptions showOptions)
		{
			ShowResult result = next.Value;
			Engine.Later (() => showOptions.resultCallback (result));
		}
	}
}
