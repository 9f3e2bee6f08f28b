/*
 * Checks the main menu: ad-dependent buttons, Play, More, the exit dialog on the back key,
 * removing ads, restoring purchases and rating. Each test opens MainMenu through Play.Open, which
 * resets the platform to Android and clears any paid state. The results are read from the engine
 * log, the saved prefs lines and which objects are active. The removeads flag decides at open
 * whether ads load and whether the purchase buttons show.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void M1_OpeningShowsThePurchaseButtonsOnlyWithAds()
	{
		Play.Open("MainMenu");
		Vector3 scale = Play.Find("PlayButton").transform.localScale;
		Engine.Run(0.5f);
		Assert.True(GameConstants.isAdsEnabled && Play.Logged("Load LB Interstitial") && Play.Active("RestoreButton") && Play.Active("RemoveAdsButton"));
		// The Play button's scale changes within half a second, so it animates on its own.
		Assert.NotEqual(scale, Play.Find("PlayButton").transform.localScale);
		Play.Open("MainMenu", 0, "removeads=1");
		// With removeads=1 saved, ads are off, no interstitial loads and both purchase buttons
		// stay hidden.
		Assert.False(GameConstants.isAdsEnabled || Play.Logged("Load LB Interstitial") || Play.Active("RestoreButton") || Play.Active("RemoveAdsButton"));
	}

	[Fact]
	public void M2_PlayOpensTheLevelSelection()
	{
		Play.Open("MainMenu");
		Play.Tap("PlayButton");
		Assert.True(Play.Active("Levels") && !Play.Active("MainMenu") && Play.Find("ButtonSoundObject").audio.isPlaying);
	}

	[Fact]
	public void M3_MoreOpensTheMoreAppsAddress()
	{
		Play.Open("MainMenu");
		Play.Tap("more");
		Assert.True(Play.Logged("OpenURL YOUR_MORE_APPS_URL") && Play.Logged("Flurry: More Button Clicked"));
	}

	[Fact]
	public void M4_BackKeyShowsTheExitDialog()
	{
		Play.Open("MainMenu");
		Engine.Key(KeyCode.Escape);
		Assert.True(Play.Active("ExitDialog") && Play.Logged("Heyzap: interstitial shown"));
		Play.Tap("PlayButton");
		// While the exit dialog is up, Play does not leave the menu.
		Assert.True(Play.Active("MainMenu"));
		Play.Tap("No");
		Assert.False(Play.Active("ExitDialog"));
		Play.Tap("more");
		// Once the dialog is closed, More works again.
		Assert.True(Play.Logged("OpenURL"));
		Engine.Key(KeyCode.Escape);
		Play.Tap("Yes");
		// Yes quits and ends the analytics session.
		Assert.True(Engine.quit && Play.Logged("Flurry: session ended"));
	}

	[Fact]
	public void M5_RemoveAdsTurnsAdsOffOnlyWhenPaid()
	{
		Play.Open("MainMenu");
		Play.Tap("RemoveAdsButton");
		// An unpaid purchase attempt changes nothing and saves no flag.
		Assert.True(GameConstants.isAdsEnabled && Play.Active("RemoveAdsButton") && !Play.Saved("removeads=1"));
		InAppStore.SetPaid(true);
		Play.Tap("RemoveAdsButton");
		Assert.True(!GameConstants.isAdsEnabled && !Play.Active("RemoveAdsButton") && Play.Saved("removeads=1"));
	}

	[Fact]
	public void M6_RestoreGivesBackWhatWasBought()
	{
		Play.Open("MainMenu");
		InAppStore.SetPaid(true);
		InAppStore.Purchase(AdNetworkID_IOS.APP_PACKAGE_IOS + ".removeads", new GameObject("buyer"));
		InAppStore.Purchase(AdNetworkID_IOS.UnlockId, new GameObject("buyer"));
		// Buying only through the store does not change the ads flag; Restore is what applies the
		// purchases.
		Assert.True(GameConstants.isAdsEnabled);
		Play.Tap("RestoreButton");
		// Restoring both products turns ads off, unlocks all ten levels and hides the Restore
		// button.
		Assert.True(!GameConstants.isAdsEnabled && Play.Saved("unlocked=1") && Play.Saved("unlockedlevels=10") && !Play.Active("RestoreButton"));
	}

	[Fact]
	public void M7_RateUsOpensTheStorePage()
	{
		Play.Open("MainMenu");
		MainMenuScript menu = Play.Find("MainMenu").GetComponent<MainMenuScript>();
		menu.RateusButton_OnClickListener(null);
		Assert.True(Play.Logged("OpenURL market://details?id=YOUR_PACKAGE_NAME"));
		// The rating link depends on Application.platform, which Play.Open resets to Android for
		// the next test.
		Application.platform = RuntimePlatform.IPhonePlayer;
		menu.RateusButton_OnClickListener(null);
		Assert.True(Play.Logged("OpenURL YOUR_APP_STORE_URL"));
	}
}
