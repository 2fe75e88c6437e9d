using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Runs the built example as a child process with its own data folder and returns what it prints.</summary>
public class GameRun
{
	/// <summary>The reply to `show name` when no active object has that name.</summary>
	public const string Gone = "error: no active object";

	public readonly string DataDir = Directory.CreateTempSubdirectory("game-test-").FullName;

	public string Output { get; private set; } = "";

	/// <summary>Extra environment variables for the run (e.g. GAME_PLATFORM).</summary>
	public readonly Dictionary<string, string> Env = new Dictionary<string, string>();

	string PrefsFile { get { return Path.Combine(DataDir, "playerprefs.json"); } }

	/// <summary>A time as the game saves it (local clock, ms) `seconds` ago; negative seconds are ahead.</summary>
	public static long Ago(double seconds) { return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - (long)(seconds * 1000); }

	/// <summary>Writes the prefs of a returning player: key, value, key, value...; ints and floats as such, the rest as strings.</summary>
	public GameRun SavePrefs(params object[] keysAndValues)
	{
		var sections = new[] { "ints", "floats", "strings" }.ToDictionary(s => s, s => new Dictionary<string, object>());
		for (int i = 0; i < keysAndValues.Length; i += 2)
		{
			object value = keysAndValues[i + 1];
			sections[value is int ? "ints" : value is float ? "floats" : "strings"][(string)keysAndValues[i]] = value is int || value is float ? value : value.ToString();
		}
		File.WriteAllText(PrefsFile, JsonSerializer.Serialize(sections));
		return this;
	}

	/// <summary>A saved pref as text ("" when missing).</summary>
	public string Pref(string key)
	{
		using (var doc = JsonDocument.Parse(File.ReadAllText(PrefsFile)))
			foreach (var section in doc.RootElement.EnumerateObject())
				foreach (var p in section.Value.EnumerateObject())
					if (p.Name == key) return p.Value.ToString();
		return "";
	}

	/// <summary>Feeds the lines (separated by '\n') to a new run; args such as "--scene Home". Random is seeded (1 unless args say).</summary>
	public string Play(string lines, string args = "")
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "Example.dll");
		var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args + (args.Contains("--seed") ? "" : " --seed 1"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		info.Environment["GAME_DATA_DIR"] = DataDir;
		foreach (var kv in Env) info.Environment[kv.Key] = kv.Value;
		using (var p = Process.Start(info))
		{
			var err = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(lines.Replace("\r", "") + "\nquit\n");
			p.StandardInput.Close();
			Output = p.StandardOutput.ReadToEnd();
			if (!p.WaitForExit(120000)) p.Kill();
			Output += err.Result;
		}
		return Output;
	}

	/// <summary>What each run of the command printed, in order (each up to the next command).</summary>
	public string[] Printed(string command)
	{
		return Regex.Split(Output, "(?<=^|\n)> " + Regex.Escape(command) + "\n").Skip(1).Select(s => Regex.Split(s, "(?<=^|\n)> ")[0]).ToArray();
	}

	/// <summary>Every reply to `show name`, in order, without the "name: " in front (Gone when there is no such object).</summary>
	public string[] Shows(string name)
	{
		return Printed("show " + name).Select(s => s.StartsWith(Gone) ? Gone : s.Split('\n')[0].Substring(name.Length + 2)).ToArray();
	}

	public void Shown(string name, params string[] replies) { Assert.Equal(replies, Shows(name)); }

	/// <summary>The first number of each reply to `show name`, e.g. 92 from "92/100".</summary>
	public int[] Numbers(string name) { return Shows(name).Select(s => int.Parse(Regex.Match(s, "-?\\d+").Value)).ToArray(); }
}
