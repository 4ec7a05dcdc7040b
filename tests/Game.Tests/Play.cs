using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example as a player would and types its commands.</summary>
static class Play
{
	public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs-" + Environment.ProcessId + ".txt");   // one per run: test runs side by side do not share it

	/// <summary>A first start: no saved data.</summary>
	public static void Fresh(string savedPrefs = null)
	{
		// File.Delete does not throw when the file is absent, so a first run needs no check.
		File.Delete(Prefs);
		if (savedPrefs != null) File.WriteAllText(Prefs, savedPrefs);
		Again();
	}

	/// <summary>A start that keeps what was saved before.</summary>
	public static void Again()
	{
		// Statics are reset before Start, so no test sees what the one before it left. This is
		// also why the tests of the assembly run one at a time.
		NewProcess();
		PlayerPrefs.FilePath = Prefs;
		Debug.Quiet = true;
		Program.Start();
	}

	/// <summary>The game's and the services' static fields as a new process has them (settings.RATE_IT, REMOVE_ADS, ...).</summary>
	static readonly List<(FieldInfo field, object value)> FirstStatics = Statics();

	static List<(FieldInfo, object)> Statics()
	{
		var all = new List<(FieldInfo, object)>();
		foreach (Type t in typeof(settings).Assembly.GetTypes().Concat(typeof(PhoneServices.Billing).Assembly.GetTypes()))
		{
			if (t.ContainsGenericParameters) continue;
			// The class constructors run first, so the values kept are the ones the static
			// initializers set. Consts and readonly fields are never written back, so they are
			// skipped.
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) all.Add((f, f.GetValue(null)));
		}
		return all;
	}

	/// <summary>A start is a new process: the static fields begin as they did.</summary>
	static void NewProcess()
	{
		// Without the copy, every start would get the same array objects, and a write in one test
		// would reach the next.
		foreach (var (field, value) in FirstStatics) field.SetValue(null, value is Array a ? Copy(a) : value);
	}

	/// <summary>A copy of an array and of the arrays in it (scene_game.TIME_LEVEL holds arrays, which the tuning overlay writes).</summary>
	static Array Copy(Array a)
	{
		// Clone is shallow, so the arrays held inside are copied by the loop.
		Array c = (Array)a.Clone();
		for (int i = 0; i < c.Length; i++)
			if (c.GetValue(i) is Array inner) c.SetValue(Copy(inner), i);
		return c;
	}

	/// <summary>Types the commands, one a line, and returns what they printed.</summary>
	public static string Type(params string[] commands)
	{
		StringBuilder o = new StringBuilder();
		foreach (string c in commands) o.AppendLine(Program.Command(c));
		// An error logged anywhere in the batch fails the test at this call.
		Assert.Empty(Host.Errors);
		return o.ToString();
	}

	/// <summary>A saved game with zone N open and these figures changed, to zone N's race as the bike starts off.</summary>
	public static void Race(int zone, params string[] saved)
	{
		Fresh(Saved.Game(saved.Concat(new[] { "RATE_IT=1", "OPEN_ZONE_" + zone + "=1" }).ToArray()));
		ToMainMenu();
		string[] go = { "tap mmTimeMode", "wait 3", "tap zmRight", "wait 2", "tap zmRight", "wait 2" };
		// Take(2 + 2 * zone) keeps the zone select's opening and one zmRight with its wait per
		// zone. Zone 0 takes none, and zone 2 takes two.
		Type(go.Take(2 + 2 * zone).Append("tap zmPlay").Append("wait 6").ToArray());
		Assert.Equal("zone_" + zone, Application.loadedLevelName);
	}

	/// <summary>Rides on till the bike is at z, then types the commands.</summary>
	public static string At(float z, params string[] then)
	{
		// At most 900 waits of 0.1 s (90 s of game time). If z is never reached, the commands are
		// typed anyway.
		for (int i = 0; i < 900 && GameObject.Find("controller_transform").transform.position.z < z; i++) Type("wait 0.1");
		return Type(then);
	}

	/// <summary>From a fresh start to the main menu.</summary>
	public static string ToMainMenu() { return Type("wait 5", "tap", "wait 3", "show"); }
}
