// Stand-ins for the ad and analytics SDKs that the game calls: Google Mobile Ads (AdMob), Chartboost,
// Heyzap, Unity Ads, Leadbolt's AppTracker and Flurry. They are services and are not rebuilt: each
// prints what it is asked, and a load or cache request reports the ad loaded or cached at once
// through the SDK's own event.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { TopLeft }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string id;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { id = adUnitId; }
		public void LoadAd(AdRequest request) { Debug.Log("AdMob: banner loaded " + id); }
		public void Show() { Debug.Log("AdMob: banner shown " + id); }
		public void Hide() { Debug.Log("AdMob: banner hidden " + id); }
	}

	public class InterstitialAd
	{
		readonly string id;
		public event EventHandler<EventArgs> AdLoaded;

		public InterstitialAd(string adUnitId)
		{
			id = adUnitId;
			Debug.Log("AdMob: interstitial created " + id);
		}

		/// <summary>
		/// Raises AdLoaded before returning, inside the caller's LoadAd call; the Google Mobile Ads
		/// SDK requests the ad over the network and raises its load event later.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			Debug.Log("AdMob: interstitial loaded " + id);
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public void Show() { Debug.Log("AdMob: interstitial shown " + id); }
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
		public override string ToString() { return "Default"; }
	}

	public static class CBExternal
	{
		public static void init() { Debug.Log("Chartboost: started"); }
	}

	public static class Chartboost
	{
		public static event Action<CBLocation> didCacheInterstitial;

		/// <summary>
		/// Fires didCacheInterstitial at once, inside the call, where Chartboost caches over the
		/// network and reports later.
		/// </summary>
		public static void cacheInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost: interstitial cached " + location);
			if (didCacheInterstitial != null) didCacheInterstitial(location);
		}

		public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost: interstitial shown " + location); }
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start(string publisherId, int flags) { Debug.Log("Heyzap: started " + publisherId); }
	}

	public static class HZInterstitialAd
	{
		public static void Show() { Debug.Log("Heyzap: interstitial shown"); }
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string appId, bool testMode) { Debug.Log("UnityAds: started " + appId); }
		public static void Show(string zoneId, object options) { Debug.Log("UnityAds: ad shown"); }
	}
}

namespace AppTrackerUnitySDK
{
	public static class AppTrackerAndroid
	{
		public static event Action<string> onModuleCachedEvent;
		public static void initializeAppTracker() { Debug.Log("Leadbolt: initialized"); }
		public static void startSession(string appId) { Debug.Log("Leadbolt: session started " + appId); }

		public static void loadModuleToCache(string placement)
		{
			Debug.Log("Leadbolt: cached " + placement);
			if (onModuleCachedEvent != null) onModuleCachedEvent(placement);
		}

		public static void loadModule(string placement) { Debug.Log("Leadbolt: loaded " + placement); }
	}
}

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();
	public void logEvent(string eventName) { Debug.Log("Flurry: " + eventName); }
	public void onEndSession() { Debug.Log("Flurry: session ended"); }
}
