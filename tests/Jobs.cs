/*
 * Each test starts from the startup that the Play constructor runs, with player_car's finish and
 * added flags cleared, and whose output is kept in Printed. The tests then issue text commands
 * through Do, which returns everything printed while they ran. Assertions read that output,
 * PlayerPrefs, Engine.Prefs, the drawn strings in Engine.Shown and live objects through On.
 * Commands chained in one test act on whatever state the earlier commands left, so their order
 * matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/jobs.md, in its order.
/// </summary>
public class Jobs : Play
{
	[Fact]
	public void J01_FirstRunSetup()
	{
		Assert.Contains("analytics Main Menu", Printed);
		// These keys are read straight from Engine.Prefs rather than through PlayerPrefs.GetInt,
		// whose default of zero would hide a key that was never written.
		foreach (string key in "car2 car3 car4 car5 lap4 lap5 lap6 lap7 lap8 lap9 lap10 coins tCoins score hScore".Split(' '))
		{
			Assert.Equal(0, Engine.Prefs[key]);
		}
		Assert.Equal("show", PlayerPrefs.GetString("tutorial"));
		// audioLis 1 is the unmuted state, which J06 later flips to 0.
		Assert.Equal(1, Int("audioLis"));
	}

	[Theory]
	[InlineData("click 10 400", "scene player_select")]
	[InlineData("click 900 300", "scene cradit")]
	[InlineData("click 10 460", "scene achievements")]
	[InlineData("click 750 720", "scene tutorial")]
	[InlineData("click 600 720", "url https://social.example/pages/racer-game")]
	public void J02_MainMenuNavigation(string click, string result)
	{
		// Each menu button must both lead to its target and print the button sound in the same
		// output.
		string output = Do(click);
		Assert.Contains(result, output);
		Assert.Contains("sound buttonSound on Asound", output);
	}

	[Fact]
	public void J03_AnimatedMenuBackground()
	{
		// Over 80 single frames only Shown[1] varies, while Shown[0] stays the fixed bg2 backdrop.
		// Distinct leaves one string per background frame seen, so a count of four means the
		// animation cycles through bgs0 to bgs3. The anchored pattern also requires each frame
		// step to print nothing.
		string[] frames = Enumerable.Range(0, 80).Select(i => Do("frames 1") + Engine.Shown[1]).Distinct().ToArray();
		Assert.Equal("texture (0, 0, 1280, 800) bg2", Engine.Shown[0]);
		Assert.Equal(4, frames.Length);
		Assert.All(frames, f => Assert.Matches(@"^texture \(0, 0, 1280, 800\) bgs[0-3]$", f));
	}

	[Fact]
	public void J04_QuitDialog()
	{
		Do("key Escape");
		// Escape opens the quit window, and its buttons lead to a store address, the earn-coins
		// server screen and, after the dialog is reached again, a quit request.
		Assert.True(Shows("window (440, 200, 400, 200) Quit Game.?"));
		Assert.Contains("url market://details?id=", Do("click 600 260"));
		Do("click 700 330");
		Assert.True(Shows("server"));
		Do("click 810 220", "frames 1");
		Assert.False(Shows("Quit Game"));
		Do("click 1240 30");
		Assert.Contains("quit", Do("click 500 330"));
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void J05_ClearSavedGame()
	{
		// The wait precedes currency events here and in J26; the achievement rule test shows calls
		// made before it write nothing.
		Do("wait 1.1", "send menu CurrencyEarned 250", "send menu clear");
		Assert.True(Shows("Clear Game.?"));
		Assert.Contains("sound buttonSound on Asound", Do("click 640 300"));
		// Confirming removes every pref. Reloading the main menu then repeats first-run setup, so
		// tCoins returns at 0 and audioLis at 1.
		Assert.Empty(Engine.Prefs);
		Do("load mainmenu");
		Assert.Equal(0, Engine.Prefs["tCoins"]);
		Assert.Equal(1, Int("audioLis"));
	}

	[Fact]
	public void J06_MuteKeptAcrossScenes()
	{
		PlayerPrefs.SetString("playerSelect", "PlayerCar1");
		Do("click 1000 740", "load level_1");
		// The mute chosen in the menu carries into the race. audioLis 0 pauses the listener there,
		// and presses at 1200 250 print no sound.
		Assert.True(AudioListener.pause);
		Assert.Equal(0, Int("audioLis"));
		Assert.DoesNotContain("sound", Do("click 1200 250"));
		Do("click 1200 250");
		Assert.True(AudioListener.pause);
		// Only after the press at 1220 730 does audioLis return to 1, and the same button then
		// plays its sound again.
		Do("click 1200 250", "click 1220 730");
		Assert.False(AudioListener.pause);
		Assert.Equal(1, Int("audioLis"));
		Assert.Contains("sound buttonSound on Asound", Do("click 1200 250"));
	}

	[Fact]
	public void J07_SoundEffectsByName()
	{
		Assert.Contains("sound buttonSound on Asound", Do("key Escape"));
		// The saved value is checked when a sound plays, not at scene load, so zeroing it
		// mid-scene silences the very next Escape.
		PlayerPrefs.SetInt("audioLis", 0);
		Assert.DoesNotContain("sound", Do("key Escape"));
	}

	[Fact]
	public void J08_EarnCoins()
	{
		Do("click 10 520");
		Assert.True(Shows("texture (0, 0, 1280, 800) server"));
		// The amount closes the server screen and is added to tCoins, which first-run setup left
		// at 0, giving 250.
		Do("send menu CurrencyEarned 250");
		Assert.False(Shows("server"));
		Assert.Equal(250, Int("tCoins"));
	}

	[Fact]
	public void J09_ChooseACar()
	{
		Do("load player_select", "click 1200 450");
		Assert.Equal("PlayerCar2", PlayerPrefs.GetString("playerSelect"));
		// After 2.1 seconds the cars row has finished its timed move to x 20.
		Do("wait 2.1");
		Assert.Equal(20f, GameObject.Find("cars").transform.position.x);
		// From car 2, the leftward swipe steps back to car 1 and the left click wraps to car 5.
		// The rightward swipe then wraps 5 forward to 1.
		Do("swipe 600 400 100 400", "click 50 450");
		Assert.Equal("PlayerCar5", PlayerPrefs.GetString("playerSelect"));
		Do("swipe 100 400 600 400");
		Assert.Equal("PlayerCar1", PlayerPrefs.GetString("playerSelect"));
		Assert.Contains("scene level_select", Do("click 1000 600"));
		Assert.Contains("scene mainmenu", Do("load player_select", "click 100 600"));
		Assert.Contains("scene mainmenu", Do("load player_select", "key Escape"));
	}

	[Fact]
	public void J10_BuyACar()
	{
		Do("load player_select", "click 1200 450", "frames 1");
		// Car 2 has no ownership flag, so it shows the lock and the carU2 art instead of the
		// select button.
		Assert.True(Shows("lockTexture") && Shows("carU2"));
		Assert.False(Shows("[selectBtn]"));
		Do("click 700 600");
		Assert.Equal(0, Int("car2"));
		// Buying with 0 coins changes nothing. With 2500 coins the purchase leaves 500, so car 2
		// costs 2000.
		Do("send carSelect CurrencyEarned 2500", "click 700 600");
		Assert.Equal(500, Int("tCoins"));
		Assert.Equal(1, Int("car2"));
		Assert.Contains("scene level_select", Do("click 1000 600"));
	}

	[Fact]
	public void J11_ChooseATrack()
	{
		Do("load lap_select", "click 1200 350");
		Assert.Equal("level2", PlayerPrefs.GetString("levelName"));
		// While tutorial is "show", starting any track leads to the tutorial scene instead of the
		// race.
		Assert.Contains("scene tutorial", Do("click 1000 680"));
		PlayerPrefs.SetString("tutorial", "done");
		// On this screen leftward swipes go forward, taking three steps from track 1 to track 4.
		// That is the opposite sense to the car screen.
		Do("load lap_select", "swipe 600 400 100 400", "swipe 600 400 100 400", "swipe 600 400 100 400");
		Assert.Equal("level4", PlayerPrefs.GetString("levelName"));
		Assert.True(Shows("lockTexture"));
		// Track 4 has lap4 at 0, so it shows the lock and starting it prints no scene change.
		Assert.DoesNotContain("scene", Do("click 1000 680"));
		Assert.Contains("scene level3", Do("click 50 350", "click 1000 680"));
		Assert.Contains("scene player_select", Do("load lap_select", "click 100 680"));
		Assert.Contains("scene player_select", Do("load lap_select", "key Escape"));
	}

	[Fact]
	public void J12_UnlockAllTracks()
	{
		PlayerPrefs.SetInt("tCoins", 4500);
		Do("load lap_select", "click 640 560");
		Assert.True(Shows("purchasePopup"));
		Do("click 300 500");
		// 4500 minus the 500 left means unlocking costs 4000. Range(4, 7) covers lap4 through
		// lap10.
		Assert.Equal(500, Int("tCoins"));
		Assert.All(Enumerable.Range(4, 7), n => Assert.Equal(1, Int("lap" + n)));
		Do("frames 1");
		Assert.False(Shows("[unlockStyle]"));
	}

	[Fact]
	public void J13_LevelSelect()
	{
		Do("load level_select", "frames 1");
		// Range(2, 4) covers level2Status through level5Status, all written as locked on entering
		// the screen.
		Assert.All(Enumerable.Range(2, 4), n => Assert.Equal("locked", PlayerPrefs.GetString("level" + n + "Status")));
		Assert.DoesNotContain("scene", Do("click 750 100"));
		PlayerPrefs.SetString("level2Status", "unlocked");
		Assert.Contains("scene level_2", Do("click 750 100"));
		Assert.Contains("scene level_1", Do("load level_select", "click 500 100"));
		Assert.Contains("scene mainmenu", Do("load level_select", "key Escape"));
	}

	[Fact]
	public void J14_LevelButtons()
	{
		for (int n = 1; n <= 10; n++)
		{
			// Each of the ten level buttons clicks on mouse down and changes scene only on mouse
			// up.
			Assert.Contains("sound click on level" + n, Do("load level_select", "send level" + n + " OnMouseDown"));
			Assert.Contains("scene level_" + n, Do("send level" + n + " OnMouseUp"));
		}
	}

	[Fact]
	public void J15_BackToMainMenuButton()
	{
		Do("load achievements");
		GUITexture button = GameObject.Find("back").GetComponent<GUITexture>();
		Assert.Contains("sound click on back", Do("send back OnMouseDown"));
		// The button swaps to its pressed texture on mouse down and back to released on mouse up.
		Assert.Equal("wback_pressed", button.texture.name);
		Assert.Contains("scene mainmenu", Do("send back OnMouseUp"));
		Assert.Equal("wback_released", button.texture.name);
	}

	[Fact]
	public void J16_ChosenCarTakesTheRace()
	{
		PlayerPrefs.SetString("playerSelect", "PlayerCar3");
		Do("load level_1");
		Assert.True(On("Car3") && On("Camera3") && On("race3"));
		// Only the chosen car's set stays active; "Car", "Camera2", "race4" and "Car5" belong to
		// the other cars.
		Assert.False(On("Car") || On("Camera2") || On("race4") || On("Car5"));
	}

	[Fact]
	public void J17_CountdownTimerSpeedUpTimeOut()
	{
		PlayerPrefs.SetString("playerSelect", "PlayerCar2");
		Do("load level_1");
		GUIText counter = GameObject.Find("timeMesh2").GetComponent<GUIText>();
		// 150 frames must show the counter text in exactly this order, which also requires each
		// frame step to print nothing.
		string[] shown = Enumerable.Range(0, 150).Select(i => Do("frames 1") + counter.text).Distinct().ToArray();
		Assert.Equal(new[] { "3", "2", "1", "GO" }, shown);
		Do("wait 1");
		Assert.False(On("timeMesh2"));
		// The speed-up clone appears between 3.4 and 3.6 seconds after the counter is gone and is
		// gone again within 4 seconds.
		Do("wait 3.4");
		Assert.False(On("speedUp(Clone)"));
		Do("wait 0.2");
		Assert.True(On("speedUp(Clone)"));
		Do("wait 4");
		Assert.False(On("speedUp(Clone)"));
		// The car survives 111 seconds but not 112, and three seconds later the one collected coin
		// has been banked to tCoins.
		Do("hit Car2 coin(Clone)", "wait 111");
		Assert.True(On("Car2"));
		Do("wait 1");
		Assert.False(On("Car2"));
		Do("wait 3");
		Assert.Equal(1, Int("tCoins"));
	}

	[Fact]
	public void J18_PauseMenu()
	{
		Race("level_1");
		Do("key Escape");
		// Escape freezes time and shows the pause menu; Resume brings timeScale back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shows("Resume"));
		Do("click 600 220");
		Assert.Equal(1f, Time.timeScale);
		Do("click 1200 250", "click 600 220");
		Assert.False(AudioListener.pause);
		// Pausing and resuming, by button or by a second Escape, leave the listener unpaused.
		Do("click 1200 250", "key Escape");
		Assert.False(AudioListener.pause);
		Assert.Contains("scene level_1", Do("click 1200 250", "click 600 300"));
		Assert.Contains("scene mainmenu", Do("wait 3", "click 1200 250", "click 600 380"));
	}

	[Fact]
	public void J19_CoinPickupAndHud()
	{
		Race("level_1");
		Do("wait 3.1");
		Assert.Contains("sound coinSound on Asound", Do("hit Car coin(Clone)"));
		Assert.False(On("coin(Clone)"));
		// One coin shows as 1 in the first box and as score 20 in the second, whose text carries a
		// leading space.
		Assert.True(Shows("box (5, 20, 160, 70) 1") && Shows("box (5, 90, 160, 70)  20"));
	}

	[Fact]
	public void J20_RaceResultsBanked()
	{
		PlayerPrefs.SetInt("tCoins", 7);
		Race("level_1");
		// Two coins give coins 2, score 40 and hScore 40, and 7 + 2 gives tCoins 9.
		Do("wait 5.1", "hit Car coin(Clone)", "wait 2", "hit Car coin(Clone)", "hit gamecom Car");
		Assert.Equal(new[] { 2, 40, 40, 9 }, new[] { Int("coins"), Int("score"), Int("hScore"), Int("tCoins") });
		// The button at 700 280 reloads the race, and the wait covers the countdown as Race does.
		Do("click 700 280", "wait 3");
		Do("wait 3.1", "hit Car coin(Clone)", "hit gamecom Car");
		// One coin scores 20, which does not beat 40, so hScore stays. tCoins grows by 1 to 10,
		// and gamePlay has counted both finishes.
		Assert.Equal(new[] { 1, 20, 40, 10 }, new[] { Int("coins"), Int("score"), Int("hScore"), Int("tCoins") });
		Assert.Equal(2, Int("gamePlay"));
	}

	[Fact]
	public void J21_FinishLine()
	{
		Race("level_1");
		Do("hit gamecom Car");
		// Crossing the line freezes time and unlocks level 2, and Next Level restores timeScale.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("unlocked", PlayerPrefs.GetString("level2Status"));
		Assert.True(On("unlock_t") && On("endcam"));
		Assert.True(Shows("Next Level") && Shows("Restart") && Shows("Main Menu"));
		Assert.Contains("scene level_select", Do("click 700 220"));
		Assert.Equal(1f, Time.timeScale);
		Race("level_1");
		// When an AI car reaches the line first, the finish object is removed.
		Do("hit gamecom AI Waypoint-Based Car");
		Assert.False(On("gamecom"));
	}

	[Fact]
	public void J22_LosingLine()
	{
		Race("level_1");
		Assert.Contains("scene player_select", Do("hit lose Car"));
	}

	[Fact]
	public void J23_Spawner()
	{
		// No coin exists at 5.9 seconds.
		Do("load level_1", "wait 5.9");
		Assert.False(On("coin(Clone)"));
		Do("wait 0.2");
		GameObject coin = GameObject.Find("coin(Clone)");
		// One coin exists by 6.1 seconds, at z 40 under the coins parent, and a second follows
		// within two more seconds.
		Assert.Equal(40f, coin.transform.position.z);
		Assert.Equal("coins", coin.transform.parent.gameObject.name);
		Do("wait 2");
		Assert.Equal(2, Engine.Objects.Count(o => o.name == "coin(Clone)"));
	}

	[Fact]
	public void J24_SpinningObjects()
	{
		Do("load level_1", "wait 6.1");
		Transform coin = GameObject.Find("coin(Clone)").transform;
		float turned = coin.eulerAngles.y;
		Do("frames 3");
		// Three frames turn the coin 15 degrees, five a frame.
		Assert.Equal(turned + 15f, coin.eulerAngles.y);
	}

	[Fact]
	public void J25_OffScreenCleanUp()
	{
		// A coin that becomes invisible is removed.
		Do("load level_1", "wait 6.1", "send coin(Clone) OnBecameInvisible");
		Assert.False(On("coin(Clone)"));
	}

	[Fact]
	public void J26_Achievements()
	{
		Do("wait 1.1");
		// After the start-up wait all twenty achievement keys exist as "false".
		Assert.All(Enumerable.Range(0, 20), n => Assert.Equal("false", PlayerPrefs.GetString("ach" + n)));
		Assert.Contains("sound achievementSound on ach", Do("send menu CurrencyEarned 100"));
		Assert.Equal("true", PlayerPrefs.GetString("ach11"));
		// Earning 100 unlocks achievement 11. Its banner is still shown at 2.9 seconds and gone by
		// 3.1.
		Assert.True(Shows("achievement 11"));
		Do("wait 2.9");
		Assert.True(Shows("achievement 11"));
		Do("wait 0.2");
		Assert.False(Shows("achievement 11"));
		// Opening the cradit scene unlocks achievement 18 with the same sound.
		Assert.Contains("sound achievementSound on ach", Do("load cradit"));
		Assert.Equal("true", PlayerPrefs.GetString("ach18"));
	}
}
