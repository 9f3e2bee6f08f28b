/// <summary>
/// This is the test scripts for showing the ads from different adnetworks.
/// </summary>

using UnityEngine;

/// <summary>
/// Meant as UI button handlers. The first press constructs AdNetwork and starts every configured
/// network.
/// </summary>
public class TestScript : MonoBehaviour {

	//Calls the showBanner method of AdNetwork for showing admob banner.
	public void ShowAdMobBanner() {
		AdNetwork.Instance.showBanner ();
	}
	
	//Calls the hideBanner method of AdNetwork for hiding admob banner.
	public void hideAdMobBanner() {
		AdNetwork.Instance.hideBanner ();
	}
	
	//Calls the requestAdmobInterstitial method of AdNetwork for loading admob interstitial.
	public void loadAdMobInterstitial() {
		AdNetwork.Instance.requestAdmobInterstitial ();
	}
	
	//Calls the requestChartboost method of AdNetwork for loading and displaying chartBoost interstitial.
	public void loadChartboostInterstitial() {
		AdNetwork.Instance.requestChartboost ();
	}

	/// <summary>
	/// Leadbolt and Chartboost show their ad themselves once it has been cached.
	/// </summary>
	public void loadLBInterstitial() {
		AdNetwork.Instance.requestLeadbolt ();
	}

	public void showHeyzapInterstitial() {
		AdNetwork.Instance.showHeyzap ();
	}

	public void showUnityAdsInterstitial() {
		AdNetwork.Instance.showUnityAd ();
	}
}
