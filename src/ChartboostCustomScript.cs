/// <summary>
/// This is the custom ChartBoost class for requestiung and displaying ChartBoost interstitial add.
/// </summary>

using UnityEngine;

using ChartboostSDK;

/// <summary>
/// Singleton wrapper around the Chartboost static API.
/// </summary>
public class ChartboostCustomScript
{
	/// <summary>
	/// The constructor runs once through Instance, so the cache handler is attached once and each
	/// cached interstitial triggers one show.
	/// </summary>
	private ChartboostCustomScript()
	{
		Chartboost.didCacheInterstitial += CacheInterstitialHandler;
	}
	
	//An instance of the ChartBoostCustomScript
	private static ChartboostCustomScript _instance = null;
	public static ChartboostCustomScript Instance {
		get {
			if (_instance == null) {
				_instance = new ChartboostCustomScript ();
			}
			return _instance;
		}
	}

	//Initializes the ChartBoost Interstitial add
	public void initChartboost()
	{
		CBExternal.init();
	}
	
	//User initiated request for caching and showing ChartBoost Interstitial add
	public void requestChartboost()
	{
		Debug.Log ("Request Chartboost");
		// Init runs again on every request, so a request still goes through after the startup
		// init.
		initChartboost();
		Chartboost.cacheInterstitial(CBLocation.Default);
	}
	
	//Show Interstitial add after it has been cached
	public void CacheInterstitialHandler( CBLocation location )
	{
		Chartboost.showInterstitial(location);
	}
}
