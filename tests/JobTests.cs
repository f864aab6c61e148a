/*
 * Drives the game scene end to end through the Game helpers: each test starts a fresh scene with
 * chosen saved prefs, feeds it typed commands and frame waits, then checks the player, the
 * manager, the HUD and the saved prefs. Start deletes every pref first, so no test sees another's
 * progress. "wait n" counts frames, so distances and timings below are per frame count.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class JobTests {
	/// <summary>
	/// A save with the tutorial already closed, so Start opens straight into play instead of
	/// pausing under the tutorial.
	/// </summary>
	static readonly (string, int) played = ("tutor", 1);

	[Fact]
	public void StartOpensLevelOnePausedUnderTheTutorialOrTheSavedLevel () {
		// No prefs at all: a fresh save, whose level falls back to 1.
		Start();
		Assert.Equal(1, gm.playerInfo.LevelCurrent);
		// Slip 3: GameManager.Awake no longer resumes play behind the tutorial.
		Assert.Equal(GameManager.GameState.Pause, gm.gameState);
		Assert.True(gm.totObj.activeSelf);
		Assert.Equal("Eat 2 times", plc.TEXTMISS.text);
		Assert.Equal((100, 100, 100), (plc.healthCurrent, plc.energyCurrent, plc.foodCurrent));
		// Slip 1: a new save wears horn 1 and Start runs to its end.
		Assert.True(plc.corns[0].activeSelf);
		Assert.False(plc.corns[1].activeSelf);

		// Level 2 carries its own mission text, double space included, and with the tutorial done
		// play is not paused.
		Start(played, ("LevelCurrent", 2));
		Assert.Equal("Kill 1  bear", plc.TEXTMISS.text);
		Assert.Equal(GameManager.GameState.Play, gm.gameState);
		Assert.False(gm.totObj.activeSelf);
	}

	[Fact]
	public void ClosingTheTutorialSavesAndPlaysWithTheBonusOnlyWhenEnabledAndOnce () {
		Start();
		// The bonus component is off by default, so closing the tutorial leaves the currency at 0.
		Do("tutor");
		Assert.Equal(GameManager.GameState.Play, gm.gameState);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(gm.totObj.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("tutor"));
		Assert.Equal(0, gm.playerInfo.xpCurrency);

		Start();
		// Enabled, the bonus pays 1000 when the tutorial closes; the second SaveTutor call shows
		// it is not paid twice.
		gm.GetComponent<IfYouBuyItIGiveYouMoney>().enabled = true;
		Do("tutor");
		Assert.Equal(1000, gm.playerInfo.xpCurrency);
		gm.SaveTutor();
		Assert.Equal(1000, gm.playerInfo.xpCurrency);
	}

	[Fact]
	public void WalkingTurnsAndMovesAlongTheHeadingSpendingEnergyAndEarningXP () {
		Start(played);
		// Stick to the right for 44 frames turns the heading to about 90 degrees, then it is
		// released.
		Do("joy 1 0, wait 44, joy 0 0");
		Assert.InRange(plc.player.transform.rotation.eulerAngles.y, 89f, 91f);
		// Slip 5: a stick at exactly 0.8 walks.
		Do("joy 0 0.8, wait 110");
		// Forward stick after the turn moves along +x while z stays near 0, so movement follows
		// the heading and not the world axis.
		Vector3 p = plc.player.transform.position;
		Assert.True(p.x > 10 && Math.Abs(p.z) < 0.5f);
		Assert.True(plc.energyCurrent < 100);
		Assert.Equal(10, gm.playerInfo.XP);
		int spent = plc.energyCurrent;
		// With the stick released, energy climbs back above what walking left.
		Do("joy 0 0, wait 30");
		Assert.True(plc.energyCurrent > spent);
	}

	[Fact]
	public void TheBirdClimbsAndFliesOnUntilItLandsAndWalks () {
		Start(played);
		// Flying with full stick lifts the bird above 1 and past z 10 in 25 frames, swapping the
		// attack button for the ground button.
		Do("fly, joy 0 1, wait 25");
		Vector3 p = plc.player.transform.position;
		Assert.True(p.y > 1 && p.z > 10);
		Assert.True(plc.btnGround.activeSelf);
		Assert.False(plc.btnAttack.activeSelf);
		// The stick is released, yet the bird covers more than 5 more units, so flight keeps going
		// on its own.
		Do("joy 0 0, wait 10");
		Assert.True(plc.player.transform.position.z > p.z + 5);
		Do("ground, wait 50");
		Assert.Equal(0f, plc.player.transform.position.y);
		Assert.True(plc.btnFly.activeSelf && plc.btnAttack.activeSelf);
		float z = plc.player.transform.position.z;
		// Half stick for 10 frames covers 0.5 to 1.5 units, far less than flight did, so landing
		// brings back normal walking.
		Do("joy 0 0.5, wait 10");
		Assert.InRange(plc.player.transform.position.z - z, 0.5f, 1.5f);
	}

	[Fact]
	public void JumpingRisesAndComesDown () {
		Start(played);
		Do("jump, wait 10");
		Assert.True(plc.player.transform.position.y > 0.5f);
		Do("wait 60");
		Assert.Equal(0f, plc.player.transform.position.y);
	}

	[Fact]
	public void SprintingCostsTenEnergyAndDoublesSpeedWhileTheButtonCoolsDown () {
		Start(played, ("Skill_2_lvl", 5));
		// Five frames let the walk reach speed before the 10-frame baseline is measured.
		Do("joy 0 1, wait 5");
		float z = plc.player.transform.position.z;
		Do("wait 10");
		float walk = plc.player.transform.position.z - z;
		int energy = plc.energyCurrent;
		// The sprint takes its 10 energy at once, before any frame runs.
		Do("run");
		Assert.Equal(energy - 10, plc.energyCurrent);
		z = plc.player.transform.position.z;
		Do("wait 10");
		// 1.8 leaves slack below the exact double.
		Assert.True(plc.player.transform.position.z - z > 1.8f * walk);
		UnityEngine.UI.Button run = GameObject.Find("btnRun").GetComponent<UnityEngine.UI.Button>();
		Assert.False(run.interactable);
		Do("wait 148");
		Assert.True(run.interactable);
		// The boost lasts 5 s: it is still on after 3.2 s.
		Assert.Equal(2f, plc.speedFocus);
		// The skill window sets the Dash cooldown: level 5 halves it.
		Do("skills, run, wait 70");
		// After the skill window, the button is still cooling at 70 frames but ready by 80, well
		// short of the 158 frames seen above.
		Assert.False(run.interactable);
		Do("wait 10");
		Assert.True(run.interactable);
	}

	[Fact]
	public void HealingGivesHalfTheMaximumForEightyEnergyAndNothingUnder () {
		Start(played);
		// 20 plus half of 100 gives 70; 80 energy is taken from 100, and the range allows for a
		// little regeneration.
		plc.healthCurrent = 20;
		Do("heal");
		Assert.Equal(70, plc.healthCurrent);
		Assert.InRange(plc.energyCurrent, 20, 22);
		// About 20 energy is under the 80 needed, so the second heal changes nothing.
		Do("heal");
		Assert.Equal(70, plc.healthCurrent);
	}

	[Fact]
	public void AttacksHurtTheAnimalInFrontOrBehindAndAKilledBearWinsLevelTwo () {
		Start(played, ("LevelCurrent", 2));
		// The bear stands 3 ahead and the stag 3 behind, so front and rear attacks each reach one
		// animal.
		BotController bear = Put("BotBear", 3).GetComponent<BotController>();
		BotController stag = Put("BotStag", -3).GetComponent<BotController>();
		// Bear health runs 100, 75, 25, 0: attack takes 25, swipe 50, and the last attack finishes
		// it.
		Do("wait 2, attack");
		Assert.Equal(75, bear.healthCurrent);
		Do("wait 45, swipe");
		Assert.Equal(25, bear.healthCurrent);
		Do("wait 45, back");
		Assert.Equal(50, stag.healthCurrent);
		// Killing the bear meets the level 2 mission, so the win screen shows and level 3 is
		// saved.
		Do("wait 45, attack, wait 2");
		Assert.True(bear == null);
		Assert.Equal(1, plc.currentBear);
		Assert.True(gm.screenWin.activeSelf);
		Assert.Equal(3, gm.playerInfo.LevelCurrent);
	}

	[Fact]
	public void KillsCountByTheNameTheirSpawnPointGave () {
		Start(played);
		// Put names each animal as a spawn point would; zeroing health kills all three, and only
		// the wolf and the stag add to a counter.
		foreach (string name in new[] { "BotWolf", "BotStag", "BotLion" }) Put(name, 60).GetComponent<BotController>().healthCurrent = 0;
		Do("wait 1");
		Assert.Equal((1, 1, 0), (plc.currentWofs, plc.currentStag, plc.currentBear));
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Animal"), g => g.transform.position.z == 60);
	}

	[Fact]
	public void EatingFoodInFrontRaisesStatsAndTwoMealsWinLevelOne () {
		Start(played);
		// From 50 each, a meal gives food +10, health +8, energy at least +3 and 20 XP, and the
		// food object is destroyed.
		plc.foodCurrent = plc.healthCurrent = plc.energyCurrent = 50;
		GameObject food = Put("FoodGrass", 3);
		Do("wait 2, eat");
		Assert.Equal((60, 58), (plc.foodCurrent, plc.healthCurrent));
		Assert.True(plc.energyCurrent >= 53);
		Assert.Equal(20, gm.playerInfo.XP);
		Assert.True(food == null);

		// Water in front is not food: food stays at 60, the barrel stays and the meal count stays
		// at 1.
		GameObject water = Put("WaterBarrel", 3);
		Do("wait 2, eat, wait 2");
		Assert.Equal(60, plc.foodCurrent);
		Assert.True(water != null);
		Assert.Equal(1, plc.currentEat);
		// Removed so the pumpkin is the only thing in front for the next meal.
		UnityEngine.Object.Destroy(water);

		Put("FoodPumpkin", 3);
		Do("wait 2, eat");
		Assert.True(gm.screenWin.activeSelf);
		Assert.Equal(2, gm.playerInfo.LevelCurrent);
	}

	[Fact]
	public void CoinsAndDustArePickedUpOnTheWay () {
		Start(played);
		// Thirty frames straight ahead pass the coin and dust spots, worth 300 currency and 25
		// dust, and both are gone afterwards.
		Do("joy 0 1, wait 30");
		Assert.Equal(300, gm.playerInfo.xpCurrency);
		Assert.Equal(25, plc.dustCurrent);
		Assert.Null(GameObject.Find("CoinSpot"));
		Assert.Null(GameObject.Find("DustSpot"));
	}

	[Fact]
	public void XPPastTheThresholdRaisesTheLevelWithThreeSkillPointsAndEveryThirdAChild () {
		Start(played, ("PLEVEL", 2));
		// At level 2, 750 XP is not enough and 751 is: the threshold is passed only when exceeded,
		// XP resets to 0, and level 3 brings a child.
		gm.playerInfo.XP = 750;
		Do("wait 1");
		Assert.Equal(2, gm.playerInfo.PLEVEL);
		gm.playerInfo.XP = 751;
		Do("wait 1");
		Assert.Equal((3, 0, 1), (gm.playerInfo.PLEVEL, gm.playerInfo.XP, gm.playerInfo.childAmount));
		Assert.Equal(3, PlayerPrefs.GetInt("AvailableSkillPoints"));
	}

	[Fact]
	public void SkillsAreBoughtWithPointsAndXPWithCurrency () {
		// Three points pay for three upgrades: damage and run speed by 1.1 and cooldown by 0.9.
		Start(played, ("AvailableSkillPoints", 3));
		gm.playerInfo.xpCurrency = 500;
		Do("skills, upgrade 0, upgrade 1, upgrade 2");
		Assert.Equal(0, PlayerPrefs.GetInt("AvailableSkillPoints"));
		Assert.Equal(1, PlayerPrefs.GetInt("Skill_2_lvl"));
		Assert.Equal(1.1f, plc.dmg_multiplier, 3);
		Assert.Equal(1.1f, plc.runSpeed_multiplier, 3);
		Assert.Equal(0.9f, UnityEngine.Object.FindObjectOfType<btnCd>().CD_multiplier, 3);
		// Other skills leave the dust maximum at the scene's 100 plus 10.
		Assert.Equal(110, plc.dustMax);
		// With no points left the fourth upgrade does nothing.
		Do("upgrade 3");
		Assert.Equal(0, PlayerPrefs.GetInt("Skill_3_lvl"));
		// The two purchases together turn all 500 currency into 100 XP.
		Do("buyxp, buyxp");
		Assert.Equal((100, 0), (gm.playerInfo.XP, gm.playerInfo.xpCurrency));
	}

	[Fact]
	public void HornsAreBoughtWithCurrencyAndAnOwnedOneIsWornFree () {
		Start(played);
		// Horn 2 costs 500 of the 600, leaving 100.
		gm.playerInfo.xpCurrency = 600;
		Do("horn 2");
		Assert.Equal(100, gm.playerInfo.xpCurrency);
		Assert.True(plc.corns[1].activeSelf && !plc.corns[0].activeSelf);
		// 100 cannot pay for horn 3, so horn 2 stays on.
		Do("horn 3");
		Assert.True(plc.corns[1].activeSelf && !plc.corns[2].activeSelf);
		// Horn 1 is owned, so wearing it costs nothing and it is saved as the current horn.
		Do("horn 1");
		Assert.True(plc.corns[0].activeSelf);
		Assert.Equal(100, gm.playerInfo.xpCurrency);
		Assert.Equal(1, PlayerPrefs.GetInt("CornCurrent"));
	}

	[Fact]
	public void AMissionWonShowsTheWinScreenAndSavesTheNextLevel () {
		Start(played, ("LevelCurrent", 6));
		// At level 6, 501 XP meets the mission within a frame; the win saves level 7 as current
		// and open, and 6 as ended.
		gm.playerInfo.XP = 501;
		Do("wait 1");
		Assert.True(gm.screenWin.activeSelf && !gm.screenGame.activeSelf);
		Assert.Equal(GameManager.GameState.Win, gm.gameState);
		Assert.Equal((7, 6), (PlayerPrefs.GetInt("LevelCurrent"), PlayerPrefs.GetInt("LevelEnded")));
		Assert.Equal(7, PlayerPrefs.GetInt("MaxOpenLevel"));
	}

	[Fact]
	public void StarvingToDeathLosesWithAnAdAndTheEventLogged () {
		Start(played);
		plc.foodCurrent = 0;
		plc.healthCurrent = 5;
		// Console output is captured to read the ad and lose messages, and restored before the
		// asserts so a failure leaves the real console in place.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Do("wait 205");
		Console.SetOut(console);
		Assert.True(gm.screenLose.activeSelf);
		Assert.Equal(GameManager.GameState.Lose, gm.gameState);
		Assert.Contains("Ad asked for", log.ToString());
		Assert.Contains("User Lose", log.ToString());
	}

	[Fact]
	public void PauseHoldsThePlayerAndPlayResumes () {
		Start(played);
		// While paused, 20 frames of full stick leave the player exactly at z 0.
		Do("pause, joy 0 1, wait 20");
		Assert.Equal(0f, plc.player.transform.position.z);
		Do("play, wait 5");
		Assert.True(plc.player.transform.position.z > 0);
	}

	[Fact]
	public void MenuGameRestartAndNextKeepProgress () {
		Start(played);
		gm.playerInfo.xpCurrency = 300;
		// Going to the menu unloads the game scene and writes the prefs to playerprefs.txt as
		// tab-separated lines.
		Do("menu 1");
		Assert.Null(GameObject.Find("GameManager"));
		Assert.Equal((1, 300), (PlayerPrefs.GetInt("lvls"), PlayerPrefs.GetInt("xpCurrency")));
		Assert.Contains("xpCurrency\t300", File.ReadAllText("playerprefs.txt"));
		Do("game");
		Assert.Equal(300, gm.playerInfo.xpCurrency);
		// Next moves on to the level 2 mission, and restart stays on level 2.
		Do("next");
		Assert.Equal("Kill 1  bear", plc.TEXTMISS.text);
		Do("restart");
		Assert.Equal(2, gm.playerInfo.LevelCurrent);
	}

	[Fact]
	public void SpawnPointsInTheRingPutDownTheirOwnKindsOfEntries () {
		Start(played);
		// From z 40, only spawn points between 30 and 120 units away should have put entries down
		// after 300 frames.
		plc.player.transform.position = new Vector3(0, 0, 40);
		Do("wait 300");
		string[] village = { "BotBoar", "FoodGrain", "WaterBarrel" };
		SpawnBot[] points = UnityEngine.Object.FindObjectOfType<SpawnBotInit>().spawns;
		GameObject[] all = new[] { "Animal", "food", "water" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();
		foreach (SpawnBot point in points) {
			Vector3 at = point.transform.position;
			// An entry belongs to a point when it stands within 0.1 units of it on the ground
			// plane.
			GameObject[] here = all.Where(g => new Vector2(g.transform.position.x - at.x, g.transform.position.z - at.z).sqrMagnitude < 0.01f).ToArray();
			float d = Vector3.Distance(at, plc.player.transform.position);
			Assert.Equal(d > 30 && d < 120, here.Length > 0);
			// Slip 2: the squared village radius puts the village points inside it.
			Assert.All(here, g => Assert.Equal(point.isInsideVillage, village.Contains(g.name)));
		}
		Assert.Equal(3, points.Count(p => p.isInsideVillage));
	}

	[Fact]
	public void RadarDotsAreRedForAgressiveYellowForOthersAndDarkOutOfRange () {
		Start(played);
		Do("wait 300");
		Assert.Contains(plc.animals, a => a != null);
		// Dots share indices with the player's animal list.
		GameObject[] dots = UnityEngine.Object.FindObjectOfType<Radar>().gr;
		for (int i = 0; i < plc.animals.Length; i++) {
			if (plc.animals[i] == null) continue;
			Color c = dots[i].GetComponent<UnityEngine.UI.Image>().color;
			bool near = Vector3.Distance(plc.animals[i].transform.position, plc.player.transform.position) < 70;
			// Beyond 70 units a dot is fully transparent; within range, red marks an aggressive
			// animal and yellow any other.
			Color expected = !near ? new Color(1, 1, 1, 0) : plc.animals[i].GetComponent<BotController>().agressive ? Color.red : Color.yellow;
			Assert.Equal(expected, c);
		}
	}

	[Fact]
	public void TheLightSwingsBetweenDayAndNightOverDayLength () {
		Start(played);
		float min = 1, max = 0, tMin = 0, tMax = 0;
		// 12000 frames cover more than one cycle, so both the darkest and the brightest sample are
		// reached.
		for (int i = 0; i < 12000; i++) {
			Scene.Frame();
			float a = RenderSettings.ambientIntensity;
			if (a < min) { min = a; tMin = Time.time; }
			if (a > max) { max = a; tMax = Time.time; }
		}
		Assert.Equal(0.2f, min, 2);
		Assert.Equal(1.0f, max, 2);
		// Slip 4: bright to dark takes DayLength, 120 s.
		Assert.InRange(Math.Abs(tMax - tMin), 119f, 121f);
	}

	[Fact]
	public void TheAddressOpens () {
		Start(played);
		// The url command must open the address the scene is set up with.
		Do("url");
		Assert.Equal("https://example.com/game", Application.openedURL);
	}

	[Fact]
	public void TheHUDFollowsTheGameAndAStatIconBlinksItsWarning () {
		Start(played);
		gm.playerInfo.xpCurrency = 250;
		gm.playerInfo.XP = 100;
		Do("wait 1");
		Assert.Equal(("250", "1"), (gm.CurrencyText.text, plc.counterLEVEL.text));
		// A fill of 0.2 from 100 XP means the level 1 bar holds 500.
		Assert.Equal(0.2f, gm.xpBar.fillAmount, 3);
		// Zero food for 200 frames puts the food icon's warning count at 3 and brings up the red
		// fade.
		plc.foodCurrent = 0;
		Do("wait 200");
		Assert.Equal(3, plc.inFd.sas);
		Assert.True(GameObject.Find("FadeRed").GetComponent<UnityEngine.UI.Image>().color.a > 0);
		float alpha = 1;
		// The lowest alpha over 80 frames shows the icon blinks fully out, and its count returns
		// to 0.
		for (int i = 0; i < 80; i++) {
			Scene.Frame();
			alpha = Math.Min(alpha, plc.inFd.GetComponent<UnityEngine.UI.Image>().color.a);
		}
		Assert.Equal(0f, alpha);
		Assert.Equal(0, plc.inFd.sas);
	}
}
