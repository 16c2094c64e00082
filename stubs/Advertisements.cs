// Stand-in for the Unity Ads service: ads are not supported here and none is ever ready, so
// nothing shows and no result callback runs.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported => false;

		public static void Initialize(string gameId, bool testMode) {}

		public static bool IsReady() => false;

		public static void Show(string placement, ShowOptions options) {}
	}

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public enum ShowResult { Failed, Skipped, Finished }
}
