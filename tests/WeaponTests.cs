/*
 * Checks the weapon shop scene: showing saved choices, browsing by label, buying with coins, the
 * gun pass purchase and the back key. Each test opens WeaponSelectionScene with its own prefs
 * lines, and ownership is saved per weapon as weaponN=1. Weapon 0 is Rifle, 1 Dragonov, 2 Hawk, 3
 * MK11 and 4 Mini. Cash, ownership and the gun pass button are read back through Play.Saved and
 * Play.Active after each tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	/// <summary>
	/// Counts objects by name prefix across the whole scene, so exactly one power bar means the old
	/// one was removed when the weapon changed.
	/// </summary>
	static int PowerBars() { return Engine.Objects().Count(g => g.name.StartsWith("PowerBar")); }

	[Fact]
	public void W1_OpeningShowsTheSavedWeaponCashAndRank()
	{
		Play.Open("WeaponSelectionScene", 0, "selectedWeapon=2", "totalcoins=5000", "unlockedlevels=3");
		// Opening saves weapon0=1, so Rifle is always owned. selectedWeapon=2 shows Hawk with its
		// marker and power bar.
		Assert.True(Play.Saved("weapon0=1") && Play.Active("Hawk") && !Play.Active("Rifle") && Play.Active("MarkerHawk") && Play.Active("PowerBarHawk"));
		// The rank shown is the saved unlockedlevels value.
		Assert.True(Play.Text("text_total_cash") == "5000" && Play.Text("text_total_rank") == "3" && PowerBars() == 1);
	}

	[Fact]
	public void W2_TappingALabelShowsThatWeapon()
	{
		Play.Open("WeaponSelectionScene", 0, "selectedWeapon=2");
		Play.Tap("LabelMK11");
		// An unowned weapon shows its cost, the lock and the Buy button; MK11 costs 12500.
		Assert.True(Play.Active("MK11") && !Play.Active("Hawk") && Play.Text("text_Cost") == "12500" && Play.Active("Locked") && Play.Active("BuyButton") && PowerBars() == 1);
		Play.Tap("LabelRifle");
		// The owned Rifle shows none of them.
		Assert.True(Play.Active("Rifle") && !Play.Active("text_Cost") && !Play.Active("Locked") && !Play.Active("BuyButton"));
	}

	[Fact]
	public void W3_BuyingTakesThePriceOffTheCash()
	{
		Play.Open("WeaponSelectionScene", 0, "totalcoins=20000", "weapon2=1", "weapon3=1");
		Play.Tap("LabelMini");
		Play.Tap("BuyButton");
		// Mini costs 16300: 20000 − 16300 = 3700. Gun pass stays available because weapon 1 is
		// still unowned.
		Assert.True(Play.Saved("totalcoins=3700") && Play.Saved("weapon4=1") && Play.Active("GunPassButton"));
		Play.Tap("LabelDragonov");
		Play.Tap("BuyButton");
		// Dragonov costs more than the 3700 left, so nothing is spent or saved and Buy stays
		// shown.
		Assert.True(Play.Saved("totalcoins=3700") && PlayerPrefs.GetInt("weapon1") == 0 && Play.Active("BuyButton"));
		Play.Open("WeaponSelectionScene", 0, "totalcoins=5000", "weapon2=1", "weapon3=1", "weapon4=1");
		Play.Tap("LabelDragonov");
		Play.Tap("BuyButton");
		// With 5000 Dragonov leaves 500, so it costs 4500. Owning all five hides the gun pass.
		Assert.True(Play.Saved("totalcoins=500") && !Play.Active("GunPassButton"));
	}

	[Fact]
	public void W4_GunPassBuysEveryWeaponWhenPaid()
	{
		Play.Open("WeaponSelectionScene");
		Play.Tap("GunPassButton");
		Assert.True(Play.Active("GunpassBuyButton") && Play.Active("UnlockAll"));
		Play.Tap("GunpassBuyButton");
		// Without payment the gun pass buys nothing.
		Assert.True(PlayerPrefs.GetInt("weapon4") == 0 && Play.Active("GunPassButton"));
		InAppStore.SetPaid(true);
		Play.Tap("GunpassBuyButton");
		Assert.True(Enumerable.Range(0, 5).All(i => Play.Saved("weapon" + i + "=1")) && !Play.Active("GunPassButton") && !Play.Active("UnlockAll"));
	}

	[Fact]
	public void W5_BackKeyClosesTheCoinsDialogOrActsAsBack()
	{
		Play.Open("WeaponSelectionScene");
		Assert.False(Play.Active("NotEnoughCoinsDialog"));
		WeaponSelectionScript shop = Play.Find("WeaponSelection").GetComponent<WeaponSelectionScript>();
		shop.ShowInsufficientPointDialog();
		Engine.Key(KeyCode.Escape);
		// With the coins dialog open, Escape only closes it and the shop stays showing.
		Assert.True(!Play.Active("NotEnoughCoinsDialog") && Play.Active("Rifle"));
		shop.audio.Stop();
		Engine.Key(KeyCode.Escape);
		// With no dialog, Escape acts like Back and plays the shop's sound, the same as tapping
		// BackButton.
		Assert.True(shop.audio.isPlaying);
		shop.audio.Stop();
		Play.Tap("BackButton");
		Assert.True(shop.audio.isPlaying);
	}

	[Fact]
	public void W6_NextAndPreviousWrapAround()
	{
		Play.Open("WeaponSelectionScene", 0, "selectedWeapon=4");
		WeaponSelectionScript shop = Play.Find("WeaponSelection").GetComponent<WeaponSelectionScript>();
		shop.nextButton_OnClickListener(null);
		// Next from Mini, the last weapon, wraps to Rifle, and Previous wraps back again.
		Assert.True(Play.Active("Rifle") && !Play.Active("Mini"));
		shop.previousButton_OnClickListener(null);
		Assert.True(Play.Active("Mini") && !Play.Active("Rifle"));
	}
}
