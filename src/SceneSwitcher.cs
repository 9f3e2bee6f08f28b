using UnityEngine;

/// <summary>
/// Switches between the panels of the "MainMenu" scene, and loads the weapon selection scene.
/// </summary>
public class SceneSwitcher : MonoBehaviour {
	public GameObject mainMenuScene;
	public GameObject levelSelectionScene;

	public GameObject GetMainMenuScene() {
		return mainMenuScene;
	}

	public GameObject GetLevelSelectionScene() {
		return levelSelectionScene;
	}

	public void LoadLevelSelectionScene(GameObject from) {
		from.SetActive(false);
		levelSelectionScene.SetActive(true);
	}

	public void LoadMainMenuScene(GameObject from) {
		from.SetActive(false);
		mainMenuScene.SetActive(true);
	}

	public void LoadWeaponSelectionScene(GameObject from) {
		Application.LoadLevel("WeaponSelectionScene");
	}
}
