using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example as a player would and types its commands.</summary>
static class Play
{
	public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");

	/// <summary>A first start: no saved data.</summary>
	public static void Fresh(string savedPrefs = null)
	{
		File.Delete(Prefs);
		if (savedPrefs != null) File.WriteAllText(Prefs, savedPrefs);
		Again();
	}

	/// <summary>A start that keeps what was saved before.</summary>
	public static void Again()
	{
		PlayerPrefs.FilePath = Prefs;
		Debug.Quiet = true;
		Program.Start();
	}

	/// <summary>Types the commands, one a line, and returns what they printed.</summary>
	public static string Type(params string[] commands)
	{
		StringBuilder o = new StringBuilder();
		foreach (string c in commands) o.AppendLine(Program.Command(c));
		Assert.Empty(Host.Errors);
		return o.ToString();
	}

	/// <summary>From a fresh start to the main menu.</summary>
	public static string ToMainMenu() { return Type("wait 5", "tap", "wait 3", "show"); }
}
