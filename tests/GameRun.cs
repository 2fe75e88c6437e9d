using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>Runs the built example as a child process with its own data folder and returns what it prints.</summary>
public class GameRun
{
	public readonly string DataDir = Directory.CreateTempSubdirectory("game-test-").FullName;

	public string Output { get; private set; } = "";

	/// <summary>Extra environment variables for the run (e.g. GAME_PLATFORM).</summary>
	public readonly Dictionary<string, string> Env = new Dictionary<string, string>();

	/// <summary>Feeds the lines (separated by '\n') to a new run; args such as "--scene Home".</summary>
	public string Play(string lines, string args = "")
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "Example.dll");
		var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args)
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

	/// <summary>The part of the output after the echo of the given command line.</summary>
	public string After(string command)
	{
		int i = Output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal);
		return i < 0 ? "" : Output.Substring(i + command.Length + 3);
	}
}
