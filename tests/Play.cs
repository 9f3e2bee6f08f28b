/*
 * Helpers used by every test class to open a scene with chosen saved data and then tap, drag and
 * read it by object name. Open writes the given "key=value" lines to a new temp file used as the
 * prefs store. It resets the engine log, quit flag, time scale, platform, store payment and the
 * GameConstants statics, then loads the scene and runs one frame. Saved reads that same file back,
 * so it only sees entries the game has written. Test parallelization is turned off because all
 * tests share this static state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens the example's scenes through the engine stand-in, with fresh saved data.</summary>
static class Play
{
	public static void Open(string scene, int level = 0, params string[] saved)
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, saved);
		Scenes.Register();
		Engine.UsePrefs(file);
		Engine.log.Clear();
		Engine.quit = false;
		Time.timeScale = 1;
		Application.platform = RuntimePlatform.Android;
		InAppStore.SetPaid(false);
		GameConstants.levelNo = level;
		GameConstants.overSpeed = true;
		GameConstants.count = 0;
		// These statics stay set across scene loads, so each test starts with the chase flags at
		// known values.
		GameConstants.laser = GameConstants.animationComplete = false;
		Engine.Load(scene);
		// One frame runs the scene's start code before the test looks at any object.
		Engine.Frame(Engine.frameLength);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// GameObject.Find returns only active objects, so a missing or inactive object both count as
	/// not active.
	/// </summary>
	public static bool Active(string name) { return GameObject.Find(name) != null; }
	public static void Tap(string name) { Engine.Tap(GameObject.Find(name)); }
	public static void Drag(string name, float dx, float dy) { Engine.Drag(GameObject.Find(name), new Vector3(dx, dy, 0)); }
	public static bool Logged(string text) { return Engine.log.Any(l => l.Contains(text)); }
	/// <summary>
	/// Matches a whole line such as "totalcoins=45", not a key alone.
	/// </summary>
	public static bool Saved(string entry) { return File.ReadAllLines(Engine.prefsFile).Contains(entry); }
	public static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
	public static GameObject Aircraft { get { return GameObject.FindGameObjectWithTag("Player"); } }

	/// <summary>Flies the hurdles of the level in its order, then waits for the summary.</summary>
	public static void FlyHurdles(int level, params int[] hurdles)
	{
		Open("Game", level);
		Tap("FlyButton");
		Engine.Run(1);
		foreach (int k in hurdles)
		{
			// Level objects are named with levelNo + 1, so level 6 uses Level7. Each hurdle gets
			// one frame for its trigger to register before the next move.
			Aircraft.transform.position = Find("Level" + (level + 1)).transform.FindChild("Hurdles").FindChild("Hurdle" + k).position;
			Engine.Frame(Engine.frameLength);
		}
	}
}
