// Stand-in for the Chartboost ad plugin: no ads are served; each call prints what the ad service
// would do.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init(string appId, string appSignature) => Debug.Log("Chartboost: started for app " + appId);

		public static void pause(bool paused) => Debug.Log(paused ? "Chartboost: paused" : "Chartboost: resumed");

		public static void destroy() => Debug.Log("Chartboost: stopped");

		public static void cacheInterstitial(string location) => Debug.Log("Chartboost: interstitial cached at " + location);

		public static void showInterstitial(string location) => Debug.Log("Chartboost: interstitial shown at " + location);
	}
}
