/// <summary>
/// This class is responsible for initializing admob ads, setting ad units, and showing them in the game.
/// </summary>
 
using UnityEngine;
using GoogleMobileAds.Api;

public static class GoogleAdMob
{
    private static BannerView banner;
    
    private static InterstitialAd interstitial;
    
	//This method creates an AdRequest and builds it with test devices
    private static AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")             
			.AddTestDevice("YOUR_TEST_DEVICE_ID")        		
            .Build();
    }
	


	//This function create a banner with the given banner id at the top left corner and loads it with a test ad.
    public static void createBanner(string bannerId)
    {
        banner = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.TopLeft);
        banner.LoadAd(createAdRequest());
    }

	//This method show the banner
    public static void showBanner()
    {
        // banner is set only by createBanner, so this needs a non-empty AdMob banner id at
        // startup. The same applies to hideBanner.
        banner.Show();
    }

	//This method hides the banner.
    public static void hideBanner()
    {
        banner.Hide();
    }

	//This method creates an interstitial and subscribes to interstitial loaded event.
    public static void createInterstitial(string interstitialId)
    {
        interstitial = new InterstitialAd(interstitialId);
        // Subscribed once per interstitial object. requestInterstitial reuses that object, so
        // every completed load is shown immediately.
        interstitial.AdLoaded += HandleInterstitialLoaded;
    }

	//For requesting interstitial from admob
    public static void requestInterstitial()
    {
        // Needs createInterstitial to have run, which happens only when the interstitial id is
        // non-empty.
        interstitial.LoadAd(createAdRequest());
    }

	//For showing interstital after it has been loaded.
    public static void showInterstitial()
    {
        interstitial.Show();
    }

	//Callback for show inerstitial. Here, interstitial is displayed after it is loaded.
    public static void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        if (interstitial != null) {
			interstitial.Show ();
		}
    }
}
