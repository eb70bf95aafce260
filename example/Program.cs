/*
 * Drives the game's scripts from typed commands. Main loads the first scene, then hands each line
 * of standard input to Command, which echoes the line and dispatches on its first word to the
 * engine loop. Time moves only through wait and stay, in fixed 0.02-second frames. A key stays
 * pressed until the next frame clears it, and a scene that a script asks for is loaded after the
 * frame, broadcast or trigger that asked for it.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: plays Unity's part for the game's scripts. It opens a scene (MainMenu, or the one named
/// as the argument), then runs the typed commands of standard input, one a line (see README.md).
/// </summary>
public static class Program
{
	const double frameSeconds = 0.02;

	/// <summary>
	/// Engine.Load calls build to make each scene's objects, so build must be set before Main
	/// issues its first load.
	/// </summary>
	static Program ()
	{
		Engine.build = Scenes.Build;
	}

	public static void Main (string[] args)
	{
		Command ("load " + (args.Length > 0 ? args[0] : "MainMenu"));
		for (string line; (line = Console.ReadLine ()) != null;)
			Command (line);
	}

	public static void Command (string line)
	{
		Console.WriteLine ("> " + line);
		// A split count of 2 keeps the rest of the line whole, so a name with spaces, as in enter
		// Pick Up Point, stays one argument.
		string[] words = line.Trim ().Split (' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		try
		{
			switch (words[0])
			{
			case "":
				break;
			case "load":
				if (Scenes.names.Contains (argument))
					Engine.Load (argument);
				else
					Console.WriteLine ("unknown scene: " + argument);
				break;
			case "click":
				if (Engine.Broadcast (argument, true) == 0)
					Console.WriteLine ("no active script has " + argument);
				break;
			case "key":
				if (Enum.TryParse (argument, out KeyCode key))
					Engine.keys.Add (key);
				else
					Console.WriteLine ("unknown key: " + argument);
				break;
			case "wait":
				// The duration is rounded to whole frames: wait 0.28 runs 14 frames, and wait 0.01
				// runs none, because Math.Round takes 0.5 to the even 0.
				for (int i = (int)Math.Round (double.Parse (argument) / frameSeconds); i > 0; i--)
					Engine.Frame (frameSeconds);
				break;
			case "enter":
			case "stay":
			case "exit":
				Trigger (words[0], argument);
				break;
			case "pause":
			case "resume":
				Engine.Broadcast ("OnApplicationPause", false, words[0] == "pause");
				break;
			case "quit":
				Engine.Broadcast ("OnApplicationQuit", false);
				break;
			case "show":
				Show ();
				break;
			default:
				Console.WriteLine ("unknown command: " + words[0]);
				break;
			}
		}
		catch (FormatException)
		{
			Console.WriteLine ("not a number in: " + line);
		}
	}

	// The bus's collider in the object's trigger: stay gives n physics steps, one a frame.
	static void Trigger (string what, string argument)
	{
		int steps = 1;
		if (what == "stay")
		{
			// The step count is the last word: stay Pick Up Point 50 sends 50 messages, one per
			// frame. With no space, cut is -1, so the whole argument is parsed as the count and
			// the name is left empty.
			int cut = argument.LastIndexOf (' ');
			steps = int.Parse (argument.Substring (cut + 1));
			argument = argument.Substring (0, Math.Max (cut, 0));
		}
		GameObject target = Engine.objects.FirstOrDefault (g => g.name == argument);
		if (target == null)
		{
			Console.WriteLine ("unknown object: " + argument);
			return;
		}
		string message = what == "enter" ? "OnTriggerEnter" : what == "exit" ? "OnTriggerExit" : "OnTriggerStay";
		for (int i = 0; i < steps && target.activeInHierarchy; i++)
		{
			target.SendMessage (message, GameObject.Find ("Bus Body").GetComponent<Collider> ());
			if (what == "stay")
				Engine.Frame (frameSeconds);
		}
		if (!target.activeInHierarchy)
			Console.WriteLine (argument + " is not active");
		Engine.LoadPending ();
	}

	static void Show ()
	{
		Console.WriteLine ($"scene {Engine.scene}, timeScale {Time.timeScale}");
		Console.WriteLine ("prefs: " + string.Join (", ", PlayerPrefs.saved.Select (p => p.Key + "=" + p.Value)));
		foreach (GameObject shown in Engine.objects)
			Console.WriteLine ($"  {shown.name} {(shown.activeInHierarchy ? "active" : "hidden")}: "
				+ string.Join (", ", shown.components.Select (c => c.ToString ()).Where (s => s != "")));
	}
}
