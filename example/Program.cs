// The host's part: registers the scenes and prefabs with the engine stand-in, opens "Menu" and plays typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Engine.Reset();
		// Passing --seed N sets Random.seed so runs can be repeated; if the flag is the last
		// argument, the seed is left as it is, and a non-numeric value makes int.Parse throw.
		int seed = Array.IndexOf(args, "--seed");
		if (seed >= 0 && seed + 1 < args.Length) UnityEngine.Random.seed = int.Parse(args[seed + 1]);
		PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("SNOWBALL_PREFS") ?? "snowball.prefs";
		// Only log lines starting with "error: " reach standard error; every other engine log line
		// is dropped.
		Engine.LogHandler = line => { if (line.StartsWith("error: ")) Console.Error.WriteLine(line); };
		Engine.SceneOpened += name => Console.WriteLine("== " + name + " ==");
		tk2dTextMesh.Committed += text => Console.WriteLine(text.name + ": " + text.CommittedText);
		Scenes.Register();
		Engine.LoadScene("Menu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Null separators split on any whitespace and empty entries are removed, so "  wait
			// 2 " gives ["wait", "2"].
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with "#" are skipped without an echo; "quit" stops
			// the loop before anything is echoed.
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			if (w[0] == "quit") break;
			Console.WriteLine("> " + line.Trim());
			if (!Run(w)) Console.WriteLine("? press NAME | touch FINGER X Y began|moved|stationary|ended | wait SECONDS | show | quit");
		}
	}

	static bool Run(string[] w)
	{
		switch (w[0])
		{
			case "press":
				// The rest of the words are joined with single spaces, so "press Main Camera"
				// finds "Main Camera"; a press always steps one frame, even when nothing was hit.
				GameObject go = w.Length > 1 ? GameObject.Find(string.Join(" ", w.Skip(1))) : null;
				if (!Engine.Click(go)) Console.WriteLine("nothing to press there");
				Engine.Step();
				return true;
			case "touch":
				TouchPhase phase;
				int finger;
				float x, y;
				// For example, "touch 0 0.5 -0.2 began" sets finger 0 at (0.5, -0.2); the phase
				// ignores case, and any bad field prints the usage line without stepping a frame.
				if (w.Length < 5 || !int.TryParse(w[1], out finger) || !Num(w[2], out x) || !Num(w[3], out y) || !Enum.TryParse(w[4], true, out phase)) return false;
				Engine.SetTouch(finger, x, y, phase);
				Engine.Step();
				return true;
			case "wait":
				float seconds;
				if (w.Length < 2 || !Num(w[1], out seconds)) return false;
				Engine.Run(seconds);
				return true;
			case "show":
				Show();
				return true;
		}
		return false;
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse with a dot whatever the machine's locale is.
	/// </summary>
	static bool Num(string s, out float f) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f); }

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevelName + ", state " + GameState.State + ", time scale " + Time.timeScale);
		foreach (tk2dTextMesh text in (tk2dTextMesh[])UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)))
			Console.WriteLine("  " + text.name + ": " + text.CommittedText);
	}
}
