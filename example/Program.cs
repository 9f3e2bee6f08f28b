/*
 * Runs the game from the console. It registers the scenes and reads saved prefs from
 * playerprefs.txt in the working directory. It loads the scene named by the first argument, or
 * MainMenu, and runs one frame so its Start methods run. After that, each input line becomes one
 * engine action until quit or the end of input. A failing command prints its message and the loop
 * goes on.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the host's part of the engine. It builds the scenes, runs the player loop and
/// reads typed commands from standard input until its end.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.UsePrefs(Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt"));
		Engine.Load(args.Length > 0 ? args[0] : "MainMenu");
		Engine.Frame(Engine.frameLength);
		Console.WriteLine("Scene " + Engine.loadedScene + ". Commands: tap NAME, drag NAME DX DY, key Escape, call HANDLER, wait SECONDS, show, quit");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Split with a count of 2 keeps everything after the first word together, so a name
			// with spaces such as Main Camera reaches the command whole.
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string rest = words.Length > 1 ? words[1] : "";
			try
			{
				Do(words[0], rest);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static void Do(string command, string rest)
	{
		switch (command)
		{
			case "tap":
				Engine.Tap(Active(rest));
				break;
			case "drag":
				string[] parts = rest.Split(' ');
				int n = parts.Length;
				// The last two words are the screen offset in pixels and everything before them is
				// the name: drag Scroller 10 -20 drags Scroller by (10, -20, 0), one unit right
				// and two down.
				Engine.Drag(Active(string.Join(" ", parts.Take(n - 2))), new Vector3(float.Parse(parts[n - 2]), float.Parse(parts[n - 1]), 0));
				break;
			case "key":
				Engine.Key(Enum.Parse<KeyCode>(rest));
				break;
			case "call":
				// As a Unity UI button calls a handler: on the first active script that has it. The store's
				// answers come only from the store.
				if (rest == "StoreSuccessfullPurchaseEventListener" || rest == "StoreSuccessRestoreEventListener") throw new ArgumentException(rest + " is the store's answer; only the store calls it");
				MonoBehaviour script = Engine.Behaviours().FirstOrDefault(b => b.GetType().GetMethod(rest) != null);
				if (script == null) throw new ArgumentException("no active script has " + rest);
				MethodInfo handler = script.GetType().GetMethod(rest);
				// Each parameter gets null, which reflection turns into the default for a value
				// type; the frame after it lets whatever the handler switched on run its Start.
				handler.Invoke(script, new object[handler.GetParameters().Length]);
				Engine.Frame(Engine.frameLength);
				break;
			case "wait":
				// Runs whole frames of frameLength: wait 1 runs 16 frames of 0.0625 seconds.
				Engine.Run(float.Parse(rest));
				break;
			case "show":
				Console.WriteLine("scene " + Engine.loadedScene);
				foreach (GameObject g in Engine.Objects())
				{
					TextMesh text = g.GetComponent<TextMesh>();
					if (text) Console.WriteLine("  text " + g.name + ": " + text.text);
					else if ((g.GetComponent<DialogButton>() || g.GetComponent<Level>()) && g.GetComponent<Collider>()) Console.WriteLine("  button " + g.name);
				}
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				Console.WriteLine("unknown command " + command);
				break;
		}
	}

	static GameObject Active(string name)
	{
		// Only objects active in the hierarchy are found, so the buttons of a hidden dialog cannot
		// be tapped.
		GameObject g = GameObject.Find(name);
		if (g == null) throw new ArgumentException("no active object named " + name);
		return g;
	}
}
