using UnityEngine;

/// <summary>
/// The state that the scenes share: the selected level, the ads flag, the coins and the flags of
/// the chase and of one flight.
/// </summary>
public static class GameConstants {
	public static int levelNo = 0;
	public static int totalLevels = 10;
	public static bool isAdsEnabled = true;
	public static bool purchasingWeapon = false;
	public static int totalCash = 0;
	public static int totalCoins = 0;
	public static bool laser = false;
	public static bool animationComplete = false;
	public static bool overSpeed = true;
	public static int count = 0;
	public static Vector3 carPosition;
	public static GameMode CurrentGameMode = GameMode.Mission;
	public static bool isGameOver = false;
	public static bool isCrashed = false;
	public static bool trigger = false;

	public static void DisableAds() {
		isAdsEnabled = false;
		PlayerPrefs.SetInt("removeads", 1);
		PlayerPrefs.Save();
	}

	// Nothing is left to restore once both purchases are saved.
	public static bool isRestoreButtonDisabled() {
		return PlayerPrefs.GetInt("removeads", 0) == 1 && PlayerPrefs.GetInt("unlocked", 0) == 1;
	}

	public static void Reset() {
		isGameOver = false;
		isCrashed = false;
		trigger = false;
	}
}
