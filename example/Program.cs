// The host: a console program that plays Unity's part. It registers one builder per scene, starts the
// first scene, then turns each line of standard input into the input a player would give.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Reads the scene and seed flags, applies GAME_PLATFORM, builds and starts the first scene,
	/// then runs typed commands until end of input, a "quit" line or a quit request; the exit code
	/// is always 0.
	/// </summary>
	static int Main(string[] args)
	{
		string scene = "StartScene";
		// The bound requires a value after each flag, so a trailing "--scene" with nothing after
		// it is ignored; unknown arguments are skipped. Example: "--scene Home --seed 7" gives
		// scene "Home" and seed 7.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--scene") scene = args[++i];
			else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
		}
		// GAME_PLATFORM (a RuntimePlatform name) stands for the device the game runs on.
		var platform = Environment.GetEnvironmentVariable("GAME_PLATFORM");
		// The name is matched ignoring case; an unknown name throws here, before any scene is
		// built.
		if (!string.IsNullOrEmpty(platform)) Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform, true);
		// Every builder is registered before the first scene is loaded.
		Scenes.Register();
		EngineHost.LoadFirstScene(scene);
		EngineHost.Run(0.1f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with "#" are skipped without running a frame.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			// Run returns false only for "quit".
			if (!Commands.Run(line)) break;
			// Checked after every command, so a command that asks the game to quit ends the loop
			// too.
			if (Application.IsQuitRequested) break;
		}
		return 0;
	}
}

/// <summary>Turns one typed line into player input, then runs a frame.</summary>
static class Commands
{
	/// <summary>
	/// The invariant culture makes "0.5" parse the same on every locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// The line is split into at most three parts, so the last keeps its spaces: "type nameInput
	/// Big Bear" gives p[2] = "Big Bear". Input commands, failed ones included, are followed by
	/// exactly one frame; wait, show and unknown commands return early and skip it.
	/// </summary>
	public static bool Run(string line)
	{
		string[] p = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string arg = p.Length > 1 ? p[1] : null;
		try
		{
			switch (p[0])
			{
				case "press": Need(arg, go => { if (!UnityEngine.EventSystems.PointerInput.Press(go)) Console.WriteLine("error: " + arg + " is not active"); }); break;
				case "down": Need(arg, UnityEngine.EventSystems.PointerInput.Down); break;
				case "up": Need(arg, UnityEngine.EventSystems.PointerInput.Up); break;
				// Both input systems get the same two values. A missing value throws on p[2],
				// which the catch below reports.
				case "stick":
					CnControls.CnInputManager.SetAxis("Horizontal", F(p[1]));
					CnControls.CnInputManager.SetAxis("Vertical", F(p[2]));
					Input.SetAxis("Horizontal", F(p[1]));
					Input.SetAxis("Vertical", F(p[2]));
					break;
				// Only "1" turns touch on; any other value, or none, turns it off.
				case "touch": Input.SetTouch(arg == "1"); break;
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
				case "goto": Need(arg, go => Host.MovePlayerTo(go)); break;
				case "type": Need(arg, go => Host.SetText(go, p.Length > 2 ? p[2] : "")); break;
				case "mouse":
					// "down" and "up" keep the pointer where it is; two numbers move it and keep
					// button 0's current state.
					if (arg == "down" || arg == "up") Input.SetMouse(Input.mousePosition, arg == "down");
					else Input.SetMouse(new Vector3(F(p[1]), F(p[2]), 0), Input.GetMouseButton(0));
					break;
				case "wait": EngineHost.Run(F(arg)); return true;
				case "show": Host.Show(arg); return true;
				case "quit": EngineHost.Quit(); return false;
				default: Console.WriteLine("error: unknown command " + p[0]); return true;
			}
		}
		catch (Exception e) when (!(e is OutOfMemoryException))
		{
			// Any exception except running out of memory is printed as its type and message, and
			// the frame below still runs.
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
		}
		EngineHost.Frame();
		return true;
	}

	/// <summary>
	/// A missing name or an unfound object prints an error, and act is not called.
	/// </summary>
	static void Need(string name, Action<GameObject> act)
	{
		GameObject go = name == null ? null : Host.Find(name);
		if (go == null) Console.WriteLine("error: no active object " + name);
		else act(go);
	}
}
