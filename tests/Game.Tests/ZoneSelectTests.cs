/*
 * Builds a saved game by editing the prefs a first start writes, restarts from it, and walks zone
 * select: the coin reward popup, the zone tiles, the upgrade, help and back screens, and which
 * zones load.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>A saved game as a first start leaves it (Escape on the main menu saves), with some of its figures changed ("KEY=value").</summary>
static class Saved
{
	public static string Game(params string[] changes)
	{
		Play.Fresh();
		Play.ToMainMenu();
		Play.Type("key Escape", "wait 4");
		string prefs = File.ReadAllText(Play.Prefs);
		// Each change replaces the whole line of its key, the text before '='; a key absent from
		// the file changes nothing.
		foreach (string c in changes) prefs = Regex.Replace(prefs, "(?m)^" + c.Split('=')[0] + "=.*$", c);
		return prefs;
	}
}

// Zone select.
public class ZoneSelectTests
{
	[Fact]
	public void RewardIsAddedThenZonesAreBrowsedAndOnlyAnOpenOneStarts()
	{
		Play.Fresh(Saved.Game("COINS_PLUS=500", "RATE_IT=1", "OPEN_ZONE_1=1", "OPEN_ZONE_2=1", "PROGRESS_ZONE_1=100", "PROGRESS_ZONE_2=40"));
		Play.ToMainMenu();
		Assert.Contains("popup_text_2: Get 5oo coins.", Play.Type("tap mmTimeMode", "wait 3", "show"));
		// The 500 reward joins the starting 100 and is saved at once.
		Assert.Contains("coins: 600", Play.Type("tap", "wait 1", "show"));
		Assert.Contains("COINS=600", File.ReadAllText(Play.Prefs));

		// From the Tutorial tile each zmRight steps on; progress 100, 40 and 0 from the prefs show
		// as Completed, 4o% and o%.
		foreach (var (stage, progress) in new[] { ("Pilot", "Completed"), ("Fastest", "progress: 4o%"), ("Trap", "progress: o%") })
		{
			string tile = Play.Type("tap zmRight", "wait 1", "show");
			Assert.Contains("text_Stage: " + stage, tile);
			Assert.Contains("text_Progress: " + progress, tile);
		}
		Assert.Contains("zmPlay", Play.Type("tap zmPlay", "wait 3", "show"));   // Trap is locked
		Assert.Equal("menu_scene", Application.loadedLevelName);

		Assert.Contains("umBuy", Play.Type("tap zmUpgrade", "wait 3", "show"));
		Assert.Contains("hmBack", Play.Type("key Escape", "wait 3", "tap zmHelp", "wait 3", "show"));
		Assert.Contains("mmTimeMode", Play.Type("key Escape", "wait 3", "tap zmBack", "wait 3", "show"));
		Assert.Contains("text_Stage: Tutorial", Play.Type("tap mmTimeMode", "wait 3", "show"));
		Assert.Contains("mmTimeMode", Play.Type("key Escape", "wait 3", "show"));

		// The tile is back on Tutorial, so one step right reaches zone 1.
		Play.Type("tap mmTimeMode", "wait 3", "tap zmRight", "wait 2", "tap zmZone_1", "wait 3");
		Assert.Equal("zone_1", Application.loadedLevelName);
	}
}
