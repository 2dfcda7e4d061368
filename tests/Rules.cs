/*
 * Probes the edge cases the job tests rest on, in the same command-driven way. They cover bad
 * input, wrap-around and boundary values, repeated triggers, and the exact arithmetic behind
 * bonuses and unlocks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class Rules : Play
{
	[Theory]
	[InlineData("mainmenu", "menu")]
	[InlineData("player_select", "carSelect")]
	[InlineData("lap_select", "lapSelect")]
	public void CurrencyEarnedAddsOnlyANumber(string scene, string script)
	{
		Do("load " + scene, "send " + script + " CurrencyEarned 250");
		// On each screen that handles CurrencyEarned, a non-numeric amount prints a
		// FormatException and leaves the earlier 250 as it was.
		Assert.Contains("FormatException", Do("send " + script + " CurrencyEarned lots"));
		Assert.Equal(250, Int("tCoins"));
	}

	[Fact]
	public void OwnedCarsAndTheFirstCarShowNoLock()
	{
		// Owning car 3 removes its lock and shows the select button. Car 1 shows no lock even
		// though first-run setup writes no car1 flag.
		PlayerPrefs.SetInt("car3", 1);
		Do("load player_select", "click 1200 450", "click 1200 450", "frames 1");
		Assert.Equal("PlayerCar3", PlayerPrefs.GetString("playerSelect"));
		Assert.False(Shows("lockTexture"));
		Assert.True(Shows("[selectBtn]"));
		Do("click 50 450", "click 50 450", "frames 1");
		Assert.Equal("PlayerCar1", PlayerPrefs.GetString("playerSelect"));
		Assert.False(Shows("lockTexture"));
	}

	[Fact]
	public void TrackRingWrapsBothWaysAndTrackElevenCannotBeRaced()
	{
		PlayerPrefs.SetInt("lap10", 1);
		// Left from track 1 lands on an eleventh track that shows no lock yet starts no scene. A
		// second left reaches level10, and two rights pass the eleventh track back to track 1,
		// named islamabad.
		Do("load lap_select", "click 50 350", "frames 1");
		Assert.False(Shows("lockTexture"));
		Assert.DoesNotContain("scene", Do("click 1000 680"));
		Do("click 50 350");
		Assert.Equal("level10", PlayerPrefs.GetString("levelName"));
		Do("click 1200 350", "click 1200 350");
		Assert.Equal("islamabad", PlayerPrefs.GetString("levelName"));
		Assert.Contains("scene tutorial", Do("click 1000 680"));
	}

	[Fact]
	public void UnlockWithTooFewCoinsOffersToEarn()
	{
		// 3999 is one below the 4000 price seen in J12. The earn popup therefore replaces the
		// purchase, and its button spends and unlocks nothing.
		PlayerPrefs.SetInt("tCoins", 3999);
		Do("load lap_select", "click 640 560");
		Assert.True(Shows("earnPopup"));
		Do("click 300 500", "frames 1");
		Assert.True(Shows("texture (0, 0, 1280, 800) server"));
		Assert.Equal(3999, Int("tCoins"));
		Assert.Equal(0, Int("lap4"));
	}

	[Fact]
	public void AchievementsUnlockOnceAndOnlyOnceWritten()
	{
		achievements ach = GameObject.Find("ach").GetComponent<achievements>();
		// Called before the start-up wait, sendAch writes nothing. After it, the first call writes
		// and sounds on the next frame, while a repeat does neither.
		ach.sendAch(11);
		Assert.False(PlayerPrefs.HasKey("ach11"));
		Do("wait 1.1");
		ach.sendAch(11);
		Assert.Equal("true", PlayerPrefs.GetString("ach11"));
		Assert.Contains("sound achievementSound", Do("frames 1"));
		ach.sendAch(11);
		Assert.DoesNotContain("sound", Do("frames 1"));
	}

	[Fact]
	public void ScoreBonusCountsWholeHundredsAndHighScoreStaysWhenNotBeaten()
	{
		PlayerPrefs.SetInt("hScore", 100);
		Race("level_1");
		// The bonus is ten per whole hundred: 250 becomes 270 and 199 becomes 209. The second
		// argument becomes tCoins, here 3, and 209 does not beat 270.
		GameObject.Find("race1").GetComponent<player_car>().getData(250, 3);
		Do("hit gamecom Car");
		Assert.Equal(new[] { 270, 270, 3 }, new[] { Int("score"), Int("hScore"), Int("tCoins") });
		Race("level_1");
		GameObject.Find("race1").GetComponent<player_car>().getData(199, 0);
		Do("hit gamecom Car");
		Assert.Equal(new[] { 209, 270 }, new[] { Int("score"), Int("hScore") });
	}

	[Theory]
	[InlineData("level_4", "level5Status")]
	[InlineData("level_5", null)]
	[InlineData("islamabad", null)]
	public void FinishLineUnlocksOnlyTheNextLevel(string level, string unlocked)
	{
		// Finishing level_4 unlocks only level5Status. level_5 and islamabad unlock nothing and
		// show no unlock text.
		Race(level, "PlayerCar2");
		Do("hit gamecom Car2");
		string[] statuses = Engine.Prefs.Where(p => p.Value as string == "unlocked").Select(p => p.Key).ToArray();
		Assert.Equal(unlocked == null ? new string[0] : new[] { unlocked }, statuses);
		Assert.Equal(unlocked != null, On("unlock_t"));
	}

	[Fact]
	public void EscapeTogglesThePause()
	{
		Race("level_1");
		// Two Escapes pause and resume, so timeScale is back at 1 and Resume is gone after a
		// frame.
		Do("key Escape", "key Escape", "frames 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shows("Resume"));
	}
}
