/*
 * Drives the main menu's coin shop, remove-ads screen and records table, settling purchases
 * through Billing.Pay and feeding scores straight into ImportCs.submitScore, then checks coins,
 * saved prefs and the shown text.
 */
using System.IO;
using PhoneServices;
using UnityEngine;
using Xunit;

// The phone's services behind ImportCs answer the game through its own callbacks.
public class ServicesTests
{
	[Fact]
	public void APaidCoinPackAddsItsCoins()
	{
		Play.Fresh();
		Play.ToMainMenu();
		Play.Type("tap mmGetCoins", "wait 3", "tap smGet_01", "wait 1");
		Assert.Equal(100, settings.COINS);
		// Coins stay at 100 until Billing.Pay settles the purchase; the menu then reads 5.1oo,
		// where dots group thousands and o stands for 0, so the pack added 5,000.
		Assert.True(Billing.Pay());
		Assert.Contains("you have: 5.1oo", Play.Type("tap smBack", "wait 3", "show"));
	}

	[Fact]
	public void PaidRemoveAdsLeavesTheScreenAndHidesItsButton()
	{
		Play.Fresh();
		Play.ToMainMenu();
		Play.Type("tap mmRemoveAds", "wait 3", "tap rmRemoveAds", "wait 1");
		Assert.True(Billing.Pay());
		string menu = Play.Type("wait 3", "show");
		Assert.Contains("mmSettings", menu);
		Assert.DoesNotContain("mmRemoveAds", menu);
		Assert.Contains("REMOVE_ADS=1", File.ReadAllText(Play.Prefs));
	}

	[Fact]
	public void SubmittedScoresFillTheRecordsTable()
	{
		Play.Fresh();
		Play.ToMainMenu();
		ImportCs import = (ImportCs)Object.FindObjectOfType(typeof(ImportCs));
		// Scores 9000 down to 1000 go in, so the table holds 9000 at rank 1 and 2000 at rank 8.
		for (int score = 9; score >= 1; score--) import.submitScore(score * 1000, 1);   // the latest, 1000, ranks 9th
		string table = Play.Type("tap mmRecords", "wait 3", "tap imRight", "wait 0.1", "show");
		Assert.Contains("text_Zone: Fastest", table);
		Assert.Contains("rank_1: ooo1", table);
		Assert.Contains("name_1: player", table);
		Assert.Contains("score_8: 2.ooo", table);
		foreach (var (button, first) in new[] { ("imDown", "ooo9"), ("imUp", "ooo1"), ("imMe", "ooo9"), ("imTop", "ooo1") })
			Assert.Contains("rank_1: " + first, Play.Type("tap " + button, "wait 0.1", "show"));
	}
}
