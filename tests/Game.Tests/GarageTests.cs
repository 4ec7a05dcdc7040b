/*
 * Drives the garage as a player would, through Play: ToGarage starts from a save with a coin count
 * and RATE_IT=1, which keeps the rate screen out of the way, and taps on to the garage; Right
 * steps along its cards. Each test reads what show prints and, for figures the race uses, the
 * settings statics. Zeros print as the letter o and thousands with a dot, so 13.5oo is 13500.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The garage, and the rules it rests on.
public class GarageTests
{
	static void ToGarage(int coins)
	{
		Play.Fresh(Saved.Game("COINS=" + coins, "RATE_IT=1"));
		Play.ToMainMenu();
		Play.Type("tap mmTimeMode", "wait 3", "tap zmUpgrade", "wait 3");
	}

	/// <summary>umRight n times (the garage takes one step each 0.3 s), then the other commands.</summary>
	static string Right(int n, params string[] then)
	{
		// Repeat gives n copies of the tap-and-wait pair and SelectMany flattens them: Right(2,
		// "show") types tap, wait 0.4, tap, wait 0.4, show, each wait longer than a step.
		return Play.Type(Enumerable.Repeat(new[] { "tap umRight", "wait 0.4" }, n).SelectMany(c => c).Concat(then).ToArray());
	}

	[Fact]
	public void APartIsBoughtAndUsedAndIsThereAfterARestart()
	{
		ToGarage(50000);
		Assert.Contains("smGet_06", Play.Type("tap umGetCoins", "wait 3", "show"));
		Assert.Contains("umGetCoins", Play.Type("key Escape", "wait 3", "show"));
		string card = Right(1, "show");
		Assert.Contains("value_1: 400 bhp", card);
		Assert.Contains("text_Cost: cost: 13.5oo", card);
		Assert.Contains("text_YouHave: you have: 5o.ooo", card);
		Assert.Contains("ScaleAccel 50%", card);   // accel 8 of 16
		string used = Play.Type("tap umBuy", "wait 0.5", "tap umUse", "wait 0.5", "show");
		// 50000 less the 13500 cost leaves 36500, which the restart below finds saved.
		Assert.Contains("text_YouHave: you have: 36.5oo", used);
		Assert.Contains("umSell", used);
		Assert.Contains("bike: speed 22", used);
		Assert.Contains("zmPlay", Play.Type("key Escape", "wait 3", "show"));

		Play.Again();
		string restarted = Play.ToMainMenu();
		Assert.Contains("coins: 36500", restarted);
		Assert.Contains("upgrades: bought 010 000 000 6 6 6 000 2 4 4 4  open 010 000", restarted);
		Assert.Contains("bike: speed 22", restarted);
	}

	[Fact]
	public void EachCardShowsItsPriceRoundTheElevenCategories()
	{
		ToGarage(100);
		// Card 0 is never shown: 19 steps show cards 1 to 19, and umLeft goes back to card 18,
		// which repeats its cost.
		string seen = string.Concat(Enumerable.Range(0, 19).Select(i => Right(1, "show"))) + Play.Type("tap umLeft", "wait 0.4", "show");
		string[] costs = Regex.Matches(seen, "text_Cost: cost: (\\S+)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal("13.5oo 25.ooo 1.ooo 3.2oo 8.5oo 3.5oo 7.5oo 12.ooo 3.ooo 6.3oo 1o.7oo 5oo 8.1oo 17.5oo 3.5oo 1.1oo 6.5oo 2oo 7.ooo 2oo",
			string.Join(" ", costs));
	}

	[Fact]
	public void TooFewCoinsOpenGetCoinsAndTakeNothing()
	{
		// One coin short of card 0's 7000 (50000 to 43000 in the selling test), so Buy opens the
		// get-coins screen.
		ToGarage(6999);
		string shop = Play.Type("tap umBuy", "wait 3", "show");
		Assert.Contains("smGet_06", shop);
		Assert.Contains("coins: 6999", shop);
		Assert.Contains("bought 000 000", shop);
		Assert.Contains("umBuy", Play.Type("tap smBack", "wait 3", "show"));
	}

	[Fact]
	public void SellingAsksAndOnYesGivesBackThreeQuarters()
	{
		ToGarage(50000);
		Play.Type("tap umBuy", "wait 0.5", "tap umUse", "wait 0.5");
		// Three quarters of 7000 is 5250: No keeps 43000, Yes gives 43000 + 5250 = 48250.
		Assert.Contains("popup_text_2: Price: $5.25o?", Play.Type("tap umSell", "wait 0.5", "show"));
		Assert.Contains("coins: 43000", Play.Type("tap pmNo", "wait 0.5", "show"));
		string sold = Play.Type("tap umSell", "wait 0.5", "tap pmYes", "wait 0.5", "show");
		Assert.Contains("coins: 48250", sold);
		Assert.Contains("bought 000 000", sold);
		Assert.Contains("bike: speed 15", sold);
	}

	[Fact]
	public void SellingTheHandlingPartTakesItsSteeringBack()
	{
		ToGarage(50000);
		Right(9, "tap umBuy", "wait 0.4");   // Spoiler: handling
		// Buying alone, without umUse, already changes the steering figure the race reads.
		Assert.Equal(12f, settings.MAX_SPEED_R);
		Assert.Contains("handling 0/0", Play.Type("tap umSell", "wait 0.5", "tap pmYes", "wait 0.5", "show"));
		Assert.Equal(10f, settings.MAX_SPEED_R);
		Assert.Equal(30f, settings.DELTA_SPEED_R);
	}

	[Fact]
	public void UsingAndBuyingSetTheFiguresTheRaceReads()
	{
		ToGarage(200000);
		string[] buy = { "tap umBuy", "wait 0.4" }, use = { "tap umUse", "wait 0.4" };
		// The steps add up to cards 4, 6, 9 (the spoiler of the test above), 12, 15, 16, 17 and
		// 18.
		Right(4, buy.Concat(use).ToArray());   // Nitro 2
		Right(2, buy.Concat(use).ToArray());   // Turbine 1
		Right(3, buy);                         // Spoiler: handling
		Right(3, buy.Concat(use).ToArray());   // Shield 1
		Right(3, buy);                         // Body: one more HP
		Right(1, buy);                         // slow motion
		Right(1, buy);                         // ghost
		string done = Right(1, buy.Concat(new[] { "tap Slider_00", "wait 0.4", "show" }).ToArray());   // time rewind, then the softest handling
		Assert.Contains("bike: speed 15  accel 12  nitro 100 (+6)  armor 3  hp 3  handling 0/1  slow motion x1  ghost x1  rewind x1", done);
	}
}
