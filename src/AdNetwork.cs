/// <summary>
/// This is the main ads ctrl class. It contains AdNetwork ids and is responsible for initializing ad networks
/// and showing ads from them.
/// </summary>

using UnityEngine;

/// <summary>
/// Singleton. The first access to Instance starts every network whose id is set, so the first ad
/// call in a session also pays for all of the setup.
/// </summary>
public class AdNetwork
{
	public static string Admob_Banner_Id = "YOUR_ADMOB_BANNER_ID";
	public static string Admob_Interstitial_Id = "YOUR_ADMOB_INTERSTITIAL_ID";
	public static string Chartboost_Id = "YOUR_CHARTBOOST_APP_ID";
	public static string Chartboost_Signature_Id = "YOUR_CHARTBOOST_APP_SIGNATURE";
	public static string Heyzap_Publisher_Id = "YOUR_HEYZAP_PUBLISHER_ID";
	public static string Leadbolt_Apptracker_Id = "YOUR_LEADBOLT_APPTRACKER_ID";
	/// <summary>
	/// While this stays empty, Advertisement.Initialize is never called.
	/// </summary>
	public static string UnityAds_Id = string.Empty; // if string is empty UnityAds will not initialize
	
	//Singleton AdNetwork Instance
	private static AdNetwork instanceRef;
	public static AdNetwork Instance {
		get {
			if (instanceRef == null) {
				instanceRef = new AdNetwork();
			}
			return instanceRef;
		}
	}

	//This is the construtor for Adnetwork class. It initializes all the adnetworks if their Ids are not empty string.
	private AdNetwork() {
		Debug.Log("Adnetwork constructor called");
		if (Admob_Banner_Id != string.Empty) {
			GoogleAdMob.createBanner (Admob_Banner_Id);
		}
		if (Admob_Interstitial_Id != string.Empty) {
			GoogleAdMob.createInterstitial (Admob_Interstitial_Id);	
		}
		if (Chartboost_Id != string.Empty) {
			ChartboostCustomScript.Instance.initChartboost ();
		}
		if (Leadbolt_Apptracker_Id != string.Empty) {
			Leadbolt.Instance.startSession(Leadbolt_Apptracker_Id);
		}
		if (Heyzap_Publisher_Id != string.Empty) {
			Heyzap.HeyzapAds.Start(Heyzap_Publisher_Id, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		}
		if (UnityAds_Id != string.Empty) {
			UnityEngine.Advertisements.Advertisement.Initialize(UnityAds_Id, false);
		}
	}
		
	public void showBanner() {
		Debug.Log ("Show Admob Banner");
		GoogleAdMob.showBanner ();
	}
	
	public void hideBanner() {
		Debug.Log ("Hide Admob Banner");
		GoogleAdMob.hideBanner ();
	}
	
	public void requestAdmobInterstitial() {
		Debug.Log ("Load Admob Interstitial");
		GoogleAdMob.requestInterstitial ();
	}
	
	public void requestChartboost() {
		Debug.Log ("Load Chartboost Interstitial");
		ChartboostCustomScript.Instance.requestChartboost ();
	}

	public void requestLeadbolt() {
		Debug.Log ("Load LB Interstitial");
		Leadbolt.Instance.requestAd ();
	}

	/// <summary>
	/// Heyzap and UnityAds show at once with no load step. The request methods show their ad only
	/// after the network reports it cached.
	/// </summary>
	public void showHeyzap() {
		Debug.Log ("Show Heyzap Interstitial");
		Heyzap.HZInterstitialAd.Show ();
	}

	public void showUnityAd() {
		Debug.Log ("Show UnityAds Interstitial");
		UnityEngine.Advertisements.Advertisement.Show (null, null);
	}
}
