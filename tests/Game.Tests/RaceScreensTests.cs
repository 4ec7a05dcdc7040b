using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The pause, crash and result screens over the race, in zone 2 of the example's track.
static class Zone2
{
	// Level 1: the electric ball and a stone of the right lane, the left lane's bonuses, then the centre.
	public static void HitsThenBonuses() { Play.At(20, "hold D 0.5"); Play.At(100, "hold A 0.8"); Play.At(255, "hold D 0.45"); }

	// Rides on till the screen shows; its buttons appear on real time.
	public static string Until(string screen)
	{
		// At most 400 one-second waits, then 2 s more for the buttons that come on real time.
		for (int i = 0; i < 400 && GameObject.Find(screen) == null; i++) Play.Type("wait 1");
		return Play.Type("wait 2", "show");
	}

	// A figure printed after a label ("2o%", "total: 4.284").
	public static int N(string shown, string label) =>
		int.Parse(Regex.Match(shown, "(?m)^" + label + @": (?:total: |you have: )?([\do.]+)").Groups[1].Value.Replace("o", "0").Replace(".", ""));

	/// <summary>
	/// The newline stops "COINS=10" from matching a saved "COINS=100".
	/// </summary>
	public static void Kept(params string[] lines) { foreach (string l in lines) Assert.Contains(l + "\n", File.ReadAllText(Play.Prefs)); }
}

public class PauseAndCrashTests
{
	const string PauseButtons = "buttons: pmResume pmRestart pmMainMenu pmGarage pmSettings pmHelp pmRemoveAds";
	/// <summary>
	/// The race clock in hundredths of a second, counting down.
	/// </summary>
	static int Clock(string shown) => Zone2.N(shown, "m_text_Time");

	[Fact]
	public void PauseStopsTheRaceAndItsButtonsResumeRestartOpenRemoveAdsOrLeave()
	{
		Play.Race(2);
		Play.At(40);
		// Three ways to pause, each with its own way back. The clock must stand still while paused
		// and move on after resuming.
		foreach (var (pause, resume) in new[] { ("key P", "tap pmResume"), ("key Escape", "key Escape"), ("tap gmPause", "tap pmResume") })
		{
			string paused = Play.Type(pause, "wait 2", "show");
			Assert.Contains(PauseButtons, paused);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(Clock(paused), Clock(Play.Type("wait 2", "show")));
			Assert.True(Clock(Play.Type(resume, "wait 1", "show")) < Clock(paused));
		}

		Play.Type("key P", "wait 2");
		Assert.Contains("buttons: rmCancel rmRemoveAds rmRestorePurchace", Play.Type("tap pmRemoveAds", "wait 3", "tap rmRemoveAds", "wait 1", "show"));
		// Without payment the flag stays false, and the pause screen is what comes back.
		Assert.False(settings.REMOVE_ADS);
		Assert.Contains(PauseButtons, Play.Type("tap rmCancel", "wait 3", "show"));
		Assert.Contains(PauseButtons, Play.Type("tap pmRemoveAds", "wait 3", "key Escape", "wait 3", "show"));

		foreach (string restart in new[] { "tap pmRestart", "key N" })
		{
			Assert.Contains("m_text_Time: 0.00", Play.Type(restart, "wait 0.5", "show"));
			// More than 2000 hundredths (20 s) left at z 40 shows the clock started over at level
			// 1.
			Assert.True(Clock(Play.At(40, "show")) > 2000);   // level 1 starts again
			Play.Type("key P", "wait 2");
		}

		// Each of these leaves for menu_scene. The way back is split at '|', goes into the race
		// again and pauses there for the next button. The garage comes last, so it needs no way
		// back.
		foreach (var (button, screen, back) in new[] { ("pmMainMenu", "mmTimeMode", "tap mmTimeMode"), ("pmSettings", "smBack", "tap smBack|wait 3|tap mmTimeMode"),
			("pmHelp", "hmBack", "tap hmBack"), ("pmGarage", "umBuy", null) })
		{
			Assert.Matches("buttons: .*" + screen, Play.Type("tap " + button, "wait 4", "show"));
			Assert.Equal("menu_scene", Application.loadedLevelName);
			if (back != null) Play.Type((back + "|wait 3|tap zmPlay|wait 8|key P|wait 2").Split('|'));
		}
	}

	/// <summary>
	/// The hint shown must be TEXT_HELP[cause] or TEXT_HELP[3], with its newlines printed as " | ".
	/// </summary>
	static void Hint(string shown, int cause) =>
		Assert.Contains(Regex.Match(shown, "crash_TextHelp: (.*)").Groups[1].Value.Trim(), new[] { cause, 3 }.Select(i => scene_crash.TEXT_HELP[i].Replace("\n", " | ")));

	// The electric ball and stones of level 1's right lane take the shield, then the HP.
	static string HpCrash() { Play.At(20, "hold D 0.5"); return Zone2.Until("CrashScene"); }

	[Fact]
	public void AShutDoorOrNoHpEndsInTheCrashScreenSavedWhoseButtonsRestartOrLeave()
	{
		Play.Race(2);
		Play.At(40, "key P", "wait 6", "key Escape");   // the pause screen's draws: the crash's 1-in-9 random hint is not drawn
		Play.At(365, "hold D 0.5");   // the right lane past level 2's hole: level 3's pads slow the bike till its door shuts
		string door = Zone2.Until("CrashScene");
		Assert.Contains("buttons: cmRestart cmMainMenu cmGarage", door);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("crash_TextProgress: 4o%", door);
		Hint(door, 0);
		Zone2.Kept("COINS=" + Zone2.N(door, "mtext_YouHave"));

		Assert.Contains("m_text_Time: 0.00", Play.Type("tap cmRestart", "wait 1", "show"));
		string hp = HpCrash();
		Assert.Contains("crash_TextProgress: o%", hp);
		Hint(hp, 2);
		Assert.Contains("m_text_Time: 0.00", Play.Type("key N", "wait 1", "show"));
		Play.At(320, "hold D 0.6");   // level 2's hole, short of where the door shut the first ride
		Zone2.Until("CrashScene");
		// After the crash the camera must stay within 15 units of the bike.
		Assert.InRange(Vector3.Distance(GameObject.Find("Camera").transform.position, GameObject.Find("motorcycle").transform.position), 0f, 15f);
		Assert.Contains("umBuy", Play.Type("tap cmGarage", "wait 4", "show"));
		Play.Type("tap umBack", "wait 3", "tap zmPlay", "wait 3");
		HpCrash();
		Assert.Matches("buttons: mmTimeMode", Play.Type("tap cmMainMenu", "wait 4", "show"));
	}

	[Fact]
	public void CrashCoinsAreLevelsPassedBonusesAndTopSpeed()
	{
		Play.Race(2);
		Zone2.HitsThenBonuses();
		int before = Zone2.N(Play.At(320, "hold D 0.6", "show"), "coins");   // then the hole of level 2
		string c = Zone2.Until("CrashScene");
		Hint(c, 1);
		int F(string label) => Zone2.N(c, "crash_" + label);
		// Each level is 20% of the progress. Coins are 150 a level, 10 a bonus and 1 a unit of top
		// speed: 40%, 3 bonuses and 180 give 300 + 30 + 180 = 510.
		int levels = F("TextProgress") / 20, bonus = F("TextBonus"), speed = F("TextMaxSpeed");
		Assert.True(levels > 0 && bonus > 0 && speed > 150, c);
		Assert.Equal(levels * 150, F("CoinProgress"));
		Assert.Equal(bonus * 10, F("CoinBonus"));
		Assert.Equal(speed, F("CoinMaxSpeed"));
		Assert.Equal(levels * 150 + bonus * 10 + speed, F("CoinTotal"));
		// The crash adds its total to the coins held just before it, and saves the sum.
		Assert.Equal(before + F("CoinTotal"), Zone2.N(c, "mtext_YouHave"));
		Zone2.Kept("COINS=" + Zone2.N(c, "mtext_YouHave"));
	}
}

// One ride to zone 2's fifth door (about 200 s of game time) for both tests of the result screen.
public class ResultTests : IClassFixture<ResultTests.Finish>
{
	/// <summary>
	/// xUnit builds this once for both tests. TimeLeft is read as soon as the result screen shows.
	/// </summary>
	public class Finish
	{
		public readonly string Before, Result;
		public readonly float TimeLeft;
		public Finish()
		{
			Play.Race(2);
			Zone2.HitsThenBonuses();
			(Before, Result, TimeLeft) = (Play.At(600, "show"), Zone2.Until("ResultScene"), scene_game.TIME_TEMP);
		}
	}

	readonly Finish ride;
	public ResultTests(Finish ride) { this.ride = ride; }

	[Fact]
	public void TheFifthDoorShowsTheResultSavesAndSendsTheRecordOpensZone3AndShares()
	{
		int total = Zone2.N(ride.Result, "result_CoinTotal");
		Assert.Contains("buttons: rmReplay rmNextZone rmFacebook rmTwitter rmMail", ride.Result);
		Assert.Equal(0f, Time.timeScale);
		// The record, zone 3's opening, full progress and the coins are all in the saved file.
		Zone2.Kept("RECORDS_ZONE2=" + total, "OPEN_ZONE_3=1", "PROGRESS_ZONE_2=100", "COINS_PLUS=10000", "COINS=" + Zone2.N(ride.Result, "coins"));

		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { Play.Type("tap rmFacebook", "tap rmTwitter", "tap rmMail"); } finally { Console.SetOut(console); }
		// The three share addresses must be printed in the order tapped.
		Assert.Matches("open: share://facebook.*\nopen: share://twitter.*\nopen: mailto:", printed.ToString());

		Assert.Contains("popup_text_2: Get 1o.ooo coins.", Play.Type("tap rmNextZone", "wait 4", "show"));
		string table = Play.Type("tap", "wait 1", "tap zmBack", "wait 3", "tap mmRecords", "wait 3", "tap imRight", "wait 0.1", "show");
		// The total sent as the record heads zone 2's table.
		Assert.Equal(total, Zone2.N(table, "score_1"));   // the score server's table of zone 2
	}

	[Fact]
	public void ResultCoinsAreTimeLeftBonusesTopSpeedHealthAndShield()
	{
		string r = ride.Result;
		int F(string label) => Zone2.N(r, "result_" + label);
		int bonus = F("TextBonus"), speed = F("TextMaxSpeed"), health = F("TextHealth"), shield = F("TextShield");
		Assert.True(bonus > 0 && speed > 150 && health < 100 && shield > 0, r);
		Assert.Equal((int)ride.TimeLeft, F("TextTime"));
		// (int) cuts the product: 12.5 s left gives 12.5 * 200 * 2 = 5000.
		Assert.Equal((int)(ride.TimeLeft * 200 * 2), F("CoinTime"));   // zone 2
		Assert.Equal(bonus * 10, F("CoinBonus"));
		Assert.Equal(speed, F("CoinMaxSpeed"));
		Assert.InRange(F("CoinHealth"), health * 4, health * 4 + 3);   // 4 a percent; the percent shown is cut to a whole one
		Assert.InRange(F("CoinShield"), shield * 4, shield * 4 + 3);
		Assert.Equal(F("CoinTime") + bonus * 10 + speed + F("CoinHealth") + F("CoinShield"), F("CoinTotal"));
		// The result's total is added to the coins held before the fifth door.
		Assert.Equal(Zone2.N(ride.Before, "coins") + F("CoinTotal"), Zone2.N(r, "coins"));
	}
}
