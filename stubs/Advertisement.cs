// Stand-in for the Unity Ads service: no network; the host says whether a video is ready.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static string gameId;
		// Set by the host; Show uses the video up.
		public static bool videoReady;

		public static void Initialize(string appId, bool testMode) { gameId = appId; }
		public static bool IsReady() { return gameId != null && videoReady; }

		public static void Show()
		{
			videoReady = false;
			Debug.Log("Unity Ads video shown");
		}
	}
}
