// Stand-in for the Unity Ads service (UnityEngine.Advertisements.Advertisement), not the service: it
// is ready once initialized, and showing an ad only writes a line.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		private static bool initialized;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId, bool testMode) { initialized = true; }

		public static bool IsReady() { return initialized; }

		public static void Show() { Debug.Log("[ads] advertisement shown"); }
	}
}
