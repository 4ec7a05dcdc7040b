using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The race (left lane bonuses, right lane hazards), and its rules.
public class RaceTests
{
	/// <summary>
	/// The bike's position, read straight from the scene.
	/// </summary>
	static Vector3 Bike => GameObject.Find("controller_transform").transform.position;

	/// <summary>The last figure shown after a label (0 written as o).</summary>
	static float N(string shown, string label) =>
		float.Parse(Regex.Matches(shown, Regex.Escape(label) + @"([\d.o]+)").Last().Groups[1].Value.Replace('o', '0'), CultureInfo.InvariantCulture);

	[Fact]
	public void TheBikeSteersEachLevelCountsDownToItsAlarmItsDoorAddsWhatIsLeftTheFifthFinishes()
	{
		Play.Race(1);
		Play.Type("hold A 0.4", "wait 0.5");
		// A steers left past x -3, and gmRight brings the bike back to the centre.
		Assert.True(Bike.x < -3);
		Play.Type("hold gmRight 0.4", "wait 0.5");
		Assert.InRange(Bike.x, -1f, 1f);
		var seen = new List<(float time, bool alarm, string shown)>();
		string s;
		// A sample every 2 s until the result screen, capped at 200 samples (400 s).
		do seen.Add((N(s = Play.Type("wait 2", "show"), "m_text_Time: "), scene_game.ALARM, s));
		while (!s.Contains("rmReplay") && seen.Count < 200);
		Assert.Matches("zones open: 111.*progress: 0,100,", s);
		Assert.Contains(seen, x => x.shown.Contains("m_text_Speed: 150"));
		Assert.InRange(seen[0].time, 40f, 45f);   // level 1's 45 s, counting down since stage 1
		// A level starts wherever the clock rose. The count is added as the end of the last level.
		int[] starts = Enumerable.Range(0, seen.Count).Where(i => i == 0 || seen[i].time > seen[i - 1].time).Append(seen.Count).ToArray();
		Assert.Equal(6, starts.Length);   // then doors 1..4 start levels 2..5
		for (int l = 0; l < 5; l++)   // the alarm under 10 s in each
			Assert.Contains(seen.Skip(starts[l]).Take(starts[l + 1] - starts[l]), x => x.alarm && x.time <= 10);
		// The 0.1 s is slack for the sampling.
		Assert.DoesNotContain(seen, x => x.alarm && x.time > 10.1f);
		float left = N(seen.First(x => x.shown.Contains("TextLevelC")).shown, "TextLevelC: + ");
		Assert.InRange(seen[starts[1]].time, 70f, 70f + left);   // level 2's 70 s and what level 1 left
	}

	[Fact]
	public void RewindWallsAndBonusesChangeTimeBarsSpeedAndCoins()
	{
		Play.Race(1, "USE_NITRO=1");
		float before = N(Play.Type("hold A 0.4", "wait 3.5", "show"), "m_text_Time: ");
		string s = Play.Type("wait 2", "show");   // bonusTRewind: back to the stage, its time again
		Assert.Contains("RewindScreen: << rewind", s);
		Assert.True(N(s, "m_text_Time: ") > before);
		s = Play.At(65, "hold D 0.7", "wait 2", "show");   // right lane: the stone wall takes shield, not HP, and speed
		// The HP figure does not change here: the wall takes shield and speed.
		Assert.True(N(s, "ScaleShield ") < 95 && s.Contains("ScaleHp 40%") && N(s, "m_text_Speed: ") < 100);
		Play.At(131, "key LeftAlt", "hold A 0.7");   // nitro spent; back to the bonuses
		Assert.True(N(Play.At(225, "show"), "m_text_Speed: ") > 200);   // speedPlus
		Assert.Contains("TextScore: +", Play.At(265, "show"));   // bonusCoins' ring
		Assert.True(settings.IS_GHOST);
		Play.At(302);
		// Checked to two decimals.
		Assert.Equal(0.2f, Time.timeScale, 2);   // bonusTScale
		s = Play.At(335, "show");
		string after = Play.At(395, "wait 2", "show");   // bonusShield, bonusNitro, the ring's coins
		Assert.Equal(N(s, "ScaleShield ") + 5, N(after, "ScaleShield "));
		Assert.True(N(after, "ScaleNitro ") - N(s, "ScaleNitro ") >= 6 && N(after, "coins: ") > 150);
	}

	[Fact]
	public void EachAbilityByKeyThenByButtonSpendsItsCountAndEnds()
	{
		// Two of each: the first is used by key and the second by button.
		Play.Race(1, "USE_NITRO=1", "TSCALE_COUNT=2", "GHOST_COUNT=2", "TIMEREWIND_COUNT=2");
		string s = Play.Type("wait 3", "key LeftAlt", "wait 2", "show");
		Assert.True(settings.IS_NITRO && N(s, "m_text_Speed: ") > 160);
		Play.Type("wait 4", "tap buttonNitro");   // it ended; all the nitro was spent
		Assert.False(settings.IS_NITRO);
		foreach (var (key, name) in new[] { ("LeftControl", "TScale"), ("G", "Ghost"), ("Q", "TRewind") })
			foreach (string press in new[] { "key " + key, "tap button" + name })
			{
				float time = N(Play.Type("show"), "m_text_Time: ");
				s = Play.Type(press, "wait 0.5", "show");
				// What shows each one at work: ghost by its flag, rewind by a clock that rose,
				// slow motion by timeScale.
				Assert.True(key == "G" ? settings.IS_GHOST : key == "Q" ? N(s, "m_text_Time: ") > time : Time.timeScale < 1, press);
				bool k = press.StartsWith("key");   // the last one hides the button and its count
				Assert.True(s.Contains("m_text_" + name + ": x1") == k && s.Contains("button" + name) == k, press);
				// 7 s is long enough for each ability to end.
				Play.Type("wait 7");
				Assert.False(settings.IS_GHOST || settings.IS_TIMEREWIND || Time.timeScale < 1, press);
			}
		Play.Type("key C");   // the first person view
		Assert.True(settings.CAMERA_FIRST);
		Play.Type("tap buttonNitro", "tap gmView");   // nitro grew back meanwhile
		Assert.True(settings.IS_NITRO && !settings.CAMERA_FIRST);
	}

	[Fact]
	public void TheOverlayPausesItsTimeFieldsSetTheLevelTimeBackResumes()
	{
		Play.Race(1);
		string s = Play.Type("tap options", "wait 1", "show");
		Assert.Contains("slider 18 Max Speed", s);
		Assert.Contains("Time Level 1:  field 45", s);   // zone 1's own
		// Writes the private field as if typed, since the overlay's fields take no key commands
		// here.
		typeof(options).GetField("stringToEdit_1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(Object.FindObjectOfType(typeof(options)), "150");   // typed into the field
		Vector3 at = Bike;
		Play.Type("wait 2");
		// The bike stands still while the overlay is open.
		Assert.Equal(at, Bike);
		Assert.DoesNotContain("slider", Play.Type("tap options", "wait 3", "show"));   // Back
		Assert.True(Bike.z > at.z + 10);
		Assert.InRange(N(Play.Type("show"), "m_text_Time: "), 145f, 150f);   // stage 1 took the overlay's 150 s
		Assert.DoesNotContain("slider", Play.Type("tap options", "wait 1", "key Escape", "wait 1", "show"));
	}

	[Fact]
	public void HazardsTakeTheShieldFirstAndWithoutItTheHpEachThroughArmor()
	{
		Play.Race(2, "ARMOR=3");
		Play.Type("hold D 0.7");
		string s = Play.At(97, "hold A 0.6", "wait 2", "show");   // the electric ball took the shield: the stone took HP, 40 / armor 3
		Assert.True(s.Contains("ScaleShield 0%") && s.Contains("ScaleHp 27%") && Bike.x < 1);
		Assert.Contains("ScaleHp 27%  ScaleShield 100%", Play.At(320, "show"));
		Assert.True(N(Play.At(1130, "hold D 0.7", "wait 0.5", "show"), "m_text_Speed: ") < 120);   // speedMinus halves the speed
		Play.Type("hold A 0.6", "wait 0.5");
		Assert.True(Bike.x < 1);
		float shield = N(Play.At(1440, "hold D 0.7", "show"), "ScaleShield ");
		// Each hazard lowers the shield further while the HP stays at 27%.
		foreach (float z in new[] { 1490, 1530, 1570, 1610 })   // past eWallGlow, eBox, eRing, eFanGlow
		{
			s = Play.At(z, "show");
			Assert.True(N(s, "ScaleShield ") < shield && s.Contains("ScaleHp 27%"), s);
			shield = N(s, "ScaleShield ");
		}
	}

	[Fact]
	public void ALevelsTimeIsTheZonesPlusWhatTheDoorLeftItsProgressStaysOnARestart()
	{
		Play.Race(2);
		string s = Play.At(25, "show");
		// At z 25 the clock has run less than 1 s.
		Assert.InRange(N(s, "m_text_Time: "), 24f, 25f);   // zone 2, level 1: 25 s
		Assert.Contains("progress: 0,0,5,", s);
		float left = N(Play.At(292, "wait 1", "show"), "TextLevelC: + ");
		s = Play.At(325, "show");
		// Level 2 has 50 s plus what level 1 left.
		Assert.InRange(N(s, "m_text_Time: "), 49 + left, 50 + left);
		Assert.Contains("progress: 0,0,20,", s);
		Play.Type("key P", "wait 1", "tap pmRestart");   // the race starts over
		s = Play.At(25, "show");
		Assert.InRange(N(s, "m_text_Time: "), 24f, 25f);
		// The 20% reached before the restart is kept.
		Assert.Contains("progress: 0,0,20,", s);
	}

	[Fact]
	public void AbilitiesNeedACountAndWhatIsSpentIsSavedWhenTheRaceEnds()
	{
		Play.Race(1, "TSCALE_COUNT=1");
		string s = Play.Type("hold D 0.7", "show");   // into the electric ball and the stones
		// Abilities with a count of 0 show neither their button nor their count.
		Assert.True(s.Contains("m_text_TScale: x1") && !s.Contains("Ghost") && !s.Contains("TRewind"));
		// Without a count, the keys start nothing.
		Play.At(30, "key G", "key Q");
		Assert.False(settings.IS_GHOST || settings.IS_TIMEREWIND);
		s = Play.Type("key LeftControl", "wait 0.5", "show");
		Assert.True(Time.timeScale < 1 && !s.Contains("TScale"));
		Play.Type("wait 6", "key LeftControl", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		// At most 30 s for the HP to run out.
		for (int i = 0; i < 30 && !s.Contains("cmRestart"); i++) s = Play.Type("wait 1", "show");
		Assert.Contains("cmRestart", s);   // HP ran out: the crash saves
		Assert.Contains("TSCALE_COUNT=0", File.ReadAllText(Play.Prefs));
	}
}
