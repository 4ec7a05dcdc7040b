/*
 * Each test starts the game as a first start (Play.Fresh, sometimes with saved lines), reaches the
 * main menu and types taps and keys; a screen counts as open when show prints one of its buttons,
 * and Prefs reads back the file the game saves to.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The menu screens, reached from the start with taps and keys only.
public class MenuTests
{
	static string Prefs() { return File.ReadAllText(Play.Prefs); }

	[Fact]
	public void MainMenuButtonsOpenTheirScreensAndEscapeSavesAndQuits()
	{
		Play.Fresh();
		Play.ToMainMenu();
		// Each button must open its screen, and Escape must bring back the main menu before the
		// next one.
		foreach (var (button, seen) in new[] { ("mmSettings", "smRestProgres"), ("mmRecords", "imTop"), ("mmGetCoins", "smGet_06"),
			("mmRemoveAds", "rmRestorePurchace"), ("mmTimeMode", "zmPlay") })
		{
			Assert.Contains(seen, Play.Type("tap " + button, "wait 3", "show"));
			Assert.Contains("mmSettings", Play.Type("key Escape", "wait 3", "show"));
		}
		// Escape on the main menu asks to quit, and the file then holds a rate count of 1 from the
		// one zone-screen visit.
		Play.Type("key Escape", "wait 4");
		Assert.True(Host.QuitRequested);
		Assert.Contains("RATE_IT_COUNT=1", Prefs());
	}

	[Fact]
	public void SettingsAreChangedResetAndSaved()
	{
		Play.Fresh("COINS=500\nOPEN_ZONE_0=1\nOPEN_ZONE_1=1\nPROGRESS_ZONE_0=100\nPROGRESS_ZONE_1=40\n");
		Play.ToMainMenu();
		string back = Play.Type("tap mmSettings", "wait 3", "tap smVibration", "tap smReset", "tap smCamera",
			"tap smMusic", "wait 1", "tap volume_controller_segment09", "tap volume_controller_segment06", "key Escape",
			"tap smRestProgres", "wait 1", "tap YesB", "wait 1", "tap smBack", "wait 3", "show");
		Assert.Contains("mmSettings", back);
		// The reset leaves only zone 0 open and every progress at 0, but keeps the 500 coins.
		Assert.Contains("coins: 500  zones open: 10000  progress: 0,0,0,0,0", back);
		foreach (string saved in new[] { "VIBRO_ON=0", "CAMERA_FIRST=1", "VOLUME_MUSIC=0.294", "OPEN_ZONE_1=0", "PROGRESS_ZONE_1=0" })
			Assert.Contains(saved, Prefs());
	}

	[Fact]
	public void RateShowsOnTheThirdZoneSelectAndRatingOpensTheStore()
	{
		Play.Fresh();
		Play.ToMainMenu();
		string[] toZones = { "tap mmTimeMode", "wait 3", "show" }, back = { "tap zmBack", "wait 3" };
		// The first two zone-screen visits go straight to it; the third shows the rate screen.
		Assert.Contains("zmPlay", Play.Type(toZones) + Play.Type(back) + Play.Type(toZones));
		Play.Type(back);
		Assert.Contains("imNever", Play.Type(toZones));
		Assert.Contains("zmPlay", Play.Type("tap imSkip", "wait 3", "show"));
		Play.Type(back);
		// Skipping does not end it: the fourth visit asks again.
		Assert.Contains("imRate", Play.Type(toZones));
		// OpenURL prints the store address, so the console is caught, then restored in finally
		// even if the assert fails.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { Assert.Contains("zmPlay", Play.Type("tap imRate", "wait 3", "show")); }
		finally { Console.SetOut(console); }
		Assert.Contains("open: market://", printed.ToString());
		Assert.Contains("RATE_IT=1", Prefs());
		Play.Type(back);
		// Once RATE_IT=1 is saved, the fifth visit goes straight to the zones.
		Assert.Contains("zmPlay", Play.Type(toZones));
	}

	[Fact]
	public void HelpPagesTurnAndEscapeReturnsToZoneSelect()
	{
		Play.Fresh();
		Play.ToMainMenu();
		Assert.Contains("page_1: help page 1", Play.Type("tap mmTimeMode", "wait 3", "tap zmHelp", "wait 3", "show"));
		// Two steps right and one left end on page 2, with page 1 hidden.
		string page = Play.Type("tap hmRight", "tap hmRight", "tap hmLeft", "show");
		Assert.Contains("page_2: help page 2", page);
		Assert.DoesNotContain("page_1", page);
		Assert.Contains("zmPlay", Play.Type("key Escape", "wait 3", "show"));
	}

	[Fact]
	public void GetCoinsStaysUnpaidAndReturnsToTheMainMenu()
	{
		Play.Fresh();
		Play.ToMainMenu();
		// Billing never pays unless a test calls Pay, so the first start's 100 coins stay.
		string back = Play.Type("tap mmGetCoins", "wait 3", "tap smGet_01", "tap smGet_06", "wait 1", "tap smBack", "wait 3", "show");
		Assert.Contains("mtext_YouHave: you have: 1oo", back);
	}

	[Fact]
	public void RemoveAdsStaysUnpaidAndCancelReturns()
	{
		Play.Fresh();
		Play.ToMainMenu();
		string stays = Play.Type("tap mmRemoveAds", "wait 3", "tap rmRemoveAds", "tap rmRestorePurchace", "wait 3", "show");
		Assert.Contains("rmRestorePurchace", stays);   // paid, the screen would close
		string back = Play.Type("tap rmCancel", "wait 3", "show");
		Assert.Contains("mmRemoveAds", back);
	}

	[Fact]
	public void RecordsAreEmptyWithoutScoresAndBrowseTheZones()
	{
		Play.Fresh();
		Play.ToMainMenu();
		string table = Play.Type("tap mmRecords", "wait 3", "show");
		Assert.Contains("text_Zone: Pilot", table);
		// Without submitted scores the table has no rows; imLeft goes from Pilot to Spiral,
		// imRight back.
		Assert.DoesNotContain("rank_1", table);
		Assert.Contains("text_Zone: Spiral", Play.Type("tap imLeft", "show"));
		Assert.Contains("text_Zone: Pilot", Play.Type("tap imRight", "show"));
		Assert.Contains("mmRecords", Play.Type("tap imBack", "wait 3", "show"));
	}
}
