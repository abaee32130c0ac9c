// Plain stand-in for the ad SDK (GssAdSdk, AlternateAdCall and the scene's "UnityAds" script):
// no ads are shown; each call prints one line saying what would be shown.
using UnityEngine;

namespace GssAdSdk
{
	public interface IuserInIcentivizedCallback
	{
		void incentivizeUsers();
	}

	public static class MelrovikAds
	{
		public static void logScreen(string screen) { Debug.Log("[ads] screen logged: " + screen); }
		public static void getBanner(string screen, int position, bool show) { Debug.Log("[ads] banner: " + screen); }
		public static void destroyBanners() { Debug.Log("[ads] banners removed"); }
		public static void showUnityVideo() { Debug.Log("[ads] video"); }

		// The rewarded video counts as watched to its end.
		public static void showVideoAd(IuserInIcentivizedCallback callback)
		{
			Debug.Log("[ads] rewarded video watched");
			callback.incentivizeUsers();
		}
	}
}

public static class AlternateAdCall
{
	public static void CallInterstitialAd(string screen) { Debug.Log("[ads] interstitial: " + screen); }
}

public class UnityAdsScript : MonoBehaviour
{
	void ShowUnityVideo() { GssAdSdk.MelrovikAds.showUnityVideo(); }
}
