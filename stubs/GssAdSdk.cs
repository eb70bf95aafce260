// Stand-in for the ad SDK (GssAdSdk), which can't be had here: it shows no ads and prints what it is
// asked. No ad server is reachable, so the config call fails unless a test's own call gives it text.
using System;
using UnityEngine;

namespace GssAdSdk
{
	public abstract class GSSNetworkHandlerDelegate : MonoBehaviour
	{
		public abstract void NetworkCallSuccess (string data);
		public abstract void NetworkCallFailure (string errorMsg);
	}

	public class NetworkHandler
	{
		/// <summary>The ad server's config text: null, as no server answers here, unless a test sets it.</summary>
		public static string configText;
		readonly GSSNetworkHandlerDelegate receiver;

		public NetworkHandler (GSSNetworkHandlerDelegate receiver)
		{
			this.receiver = receiver;
		}

		internal void Fetch ()
		{
			if (configText == null)
				receiver.NetworkCallFailure ("no ad server");
			else
				receiver.NetworkCallSuccess (configText);
		}
	}

	public static class TenlogixAds
	{
		public const int BannerTopLeftPosition = 0;
		public const int ScreenOrientation_Landscape = 0;
		public static bool tenlogixAdsSdk_initialized;

		static void Say (string what) => Console.WriteLine ("[Ads] " + what);

		// Banners and interstitials are skipped once all ads are removed; the purchase is saved.
		static void Ad (string what) => Say (areAllAdsRemoved () ? what + " skipped: ads removed" : what);

		public static void setConfig (bool testMode, string packageName, string appName, string version, NetworkHandler handler, int orientation)
		{
			Say ($"setConfig {packageName} {appName} {version}");
			handler.Fetch ();
		}

		public static void init (string config)
		{
			tenlogixAdsSdk_initialized = true;
			Say ("init " + (config ?? "without config"));
		}

		public static void logScreen (string screen) => Say ("logScreen " + screen);
		public static void getBanner (string placement, int position, bool show) => Ad ("getBanner " + placement);
		public static void destroyBanners () => Say ("destroyBanners");
		public static void getInterestitial (string placement) => Ad ("getInterestitial " + placement);
		public static void getExitAd (string placement) => Say ("getExitAd " + placement);
		public static bool areAllAdsRemoved () => PlayerPrefs.GetInt ("AdsRemoved") == 1;

		public static void removeAllAds ()
		{
			PlayerPrefs.SetInt ("AdsRemoved", 1);
			Say ("removeAllAds");
		}

		public static void onApplicationQuit () => Say ("onApplicationQuit");
		public static void onApplicationPause (bool paused) => Say ("onApplicationPause " + paused);
		public static void onApplicationResume () => Say ("onApplicationResume");
	}
}
