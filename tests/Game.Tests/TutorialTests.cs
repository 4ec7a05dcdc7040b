/*
 * Plays the tutorial from zone select, collecting hints in first-seen order, where 6 comes before
 * 5, until zone select returns and opening zone 1 is saved.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void TheTutorialStopsAtEachHintInOrderAndEndsInZoneSelectSaved()
	{
		Play.Fresh();
		Play.ToMainMenu();
		string seen = Play.Type("tap mmTimeMode", "wait 3", "tap zmPlay", "wait 12", "show");
		for (int i = 0; i < 11 && !seen.Contains("zmPlay"); i++) seen += Play.Type("tap", "wait 6", "show");
		string[] hints = Regex.Matches(seen, @"text_hint_(\d)").Select(m => m.Groups[1].Value).Distinct().ToArray();
		Assert.Equal(new[] { "1", "2", "3", "4", "6", "5", "7", "8" }, hints);
		Assert.Contains("zmPlay", seen);
		Assert.Contains("OPEN_ZONE_1=1", File.ReadAllText(Play.Prefs));
	}
}
