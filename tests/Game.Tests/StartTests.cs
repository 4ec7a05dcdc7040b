/*
 * Starts the game from nothing and checks the preloader, the main menu's starting 100 coins, and
 * that prefs saved by Escape are read back on the next start.
 */
using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void PreloaderWaitsForTheMenuThenATapOpensTheMainMenu()
	{
		Play.Fresh();
		Assert.Contains("Text: loading ...", Play.Type("wait 0.05", "show"));
		Assert.Contains("Text: Tap the screen to continue", Play.Type("wait 5", "show"));
		string menu = Play.Type("tap", "wait 3", "show");
		Assert.Contains("mtext_YouHave: you have: 1oo", menu);
		Assert.Contains("mmTimeMode", menu);
	}

	[Fact]
	public void ASecondStartLoadsWhatWasSaved()
	{
		Play.Fresh();
		Play.ToMainMenu();
		Play.Type("key Escape", "wait 3");
		Assert.Contains("COINS=100", File.ReadAllText(Play.Prefs));
		// Editing the saved file between runs shows the menu's figure comes from it.
		File.WriteAllText(Play.Prefs, File.ReadAllText(Play.Prefs).Replace("COINS=100", "COINS=1234"));
		Play.Again();
		Assert.Contains("you have: 1.234", Play.ToMainMenu());
	}
}
