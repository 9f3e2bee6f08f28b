/*
 * Checks the level-selection strip in the main menu: locking from saved progress, selecting, the
 * locked dialog, drag limits, loading the game and buying an unlock of all levels. OpenLevels
 * opens MainMenu with the given prefs lines and taps Play to show the strip. A level button's
 * Level.isLocked must agree with its lock sprite child. Selection writes the zero-based
 * GameConstants.levelNo, so tapping Level3 selects 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static void OpenLevels(params string[] saved)
	{
		Play.Open("MainMenu", 0, saved);
		Play.Tap("PlayButton");
	}

	static bool Locked(int level)
	{
		GameObject button = Play.Find("Level" + level);
		// A locked button has exactly one child, its lock sprite. This assert keeps the flag and
		// the sprite in step for every level checked.
		Assert.Equal(button.GetComponent<Level>().isLocked, button.transform.childCount == 1);
		return button.GetComponent<Level>().isLocked;
	}

	[Fact]
	public void L1_LevelsBeyondTheProgressAreLocked()
	{
		OpenLevels("unlockedlevels=2");
		// unlockedlevels=2 opens levels 1 to 3 and locks 4 and above, so the first locked level is
		// unlockedlevels + 2.
		Assert.True(!Locked(1) && !Locked(3) && Locked(4) && Locked(10));
	}

	[Fact]
	public void L2_TappingAnOpenLevelSelectsIt()
	{
		OpenLevels("unlockedlevels=2");
		Play.Tap("Level3");
		Assert.Equal(2, GameConstants.levelNo);
		// The Hover marker is reparented under the selected button.
		Assert.Equal("Level3", Play.Find("Hover").transform.parent.name);
	}

	[Fact]
	public void L3_TappingALockedLevelShowsTheLockedDialog()
	{
		OpenLevels();
		Play.Tap("Level2");
		Play.Tap("FlyButton");
		Play.Tap("BackButton");
		// While the locked dialog is up, Fly and Back are ignored: the scene stays MainMenu with
		// the strip showing.
		Assert.True(Play.Active("LockedDialog") && Engine.loadedScene == "MainMenu" && Play.Active("Levels"));
		Play.Tap("LockedDialogOkButton");
		Play.Tap("BackButton");
		// After OK, Back returns to the menu, and the locked tap never changed levelNo from 0.
		Assert.True(!Play.Active("LockedDialog") && Play.Active("MainMenu") && GameConstants.levelNo == 0);
	}

	[Fact]
	public void L4_DraggingScrollsTheStripWithinItsLimits()
	{
		OpenLevels("unlockedlevels=9");
		Engine.Drag(Play.Find("Level5"), new Vector3(-80, 0, 0));
		// An 80-unit drag on a button scrolls the strip to x = -108 and does not select that
		// level.
		Assert.Equal(-108, Play.Find("Levels").transform.position.x, 3);
		Assert.Equal(0, GameConstants.levelNo);
		Play.Drag("Levels", -2000, 0);
		// A 2000-unit drag is clamped at the strip's limit of -172.
		Assert.Equal(-172, Play.Find("Levels").transform.position.x, 3);
	}

	[Fact]
	public void L5_FlyLoadsTheGame()
	{
		OpenLevels();
		AudioSource click = Play.Find("ButtonSoundObject").audio;
		Play.Tap("FlyButton");
		Assert.True(Engine.loadedScene == "Game" && click.isPlaying);
	}

	[Fact]
	public void L6_BackReturnsToTheMainMenu()
	{
		OpenLevels();
		Play.Tap("BackButton");
		Assert.True(Play.Active("MainMenu") && !Play.Active("Levels"));
	}

	[Fact]
	public void L7_UnlockingAllOpensEveryLevel()
	{
		OpenLevels();
		Play.Tap("UnlockLevels");
		// Without a paid purchase, Unlock Now leaves the levels locked.
		Assert.True(Locked(2) && Play.Active("UnlockNow"));
		InAppStore.SetPaid(true);
		Play.Tap("UnlockNow");
		// A paid unlock opens all ten levels and removes every object tagged LockSprite.
		Assert.True(Enumerable.Range(1, 10).All(l => !Locked(l)) && GameObject.FindGameObjectsWithTag("LockSprite").Length == 0);
		Assert.True(!Play.Active("UnlockNow") && !Play.Active("UnlockLevels") && Play.Saved("unlocked=1") && Play.Saved("unlockedlevels=10"));
		InAppStore.Purchase("android.test.purchased", Play.Find("Levels"));
		// The test expects the purchase callback given the store's test product ID to turn ads off
		// as well.
		Assert.False(GameConstants.isAdsEnabled);
	}

	[Fact]
	public void L8_SavedUnlockOpensEveryLevelWhenThePanelIsEnabled()
	{
		OpenLevels();
		Play.Tap("BackButton");
		PlayerPrefs.SetInt("unlocked", 1);
		Play.Tap("PlayButton");
		// The saved unlocked flag is read when the strip is enabled again, so returning to it
		// opens every level.
		Assert.True(Enumerable.Range(1, 10).All(l => !Locked(l)) && !Play.Active("UnlockNow"));
	}
}
