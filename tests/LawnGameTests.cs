/*
 * Plays the lawn game's menus, options, level entries, mowing, timer and pay through the example's
 * scenes. StartGame builds and loads the scenes, EnterLevel walks the player into a level and
 * starts it, and Cut sends trigger entries from the active mower. Results are read from the
 * manager's panels and texts, from Scenes and from PlayerPrefs, which carry cash, unlocked levels
 * and options across a reload with Host.Load (1).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The lawn game's jobs through the example's scenes, played as a player would.</summary>
public class LawnGameTests : EngineTest
{
	/// <summary>
	/// The progress text is red below the passing share and green at or above it.
	/// </summary>
	static readonly Color32 red = new Color32 (182, 0, 0, 255), green = new Color32 (17, 72, 45, 255);

	[Fact]
	public void LoadSceneShowsTheFirstTipThenTheLoadingScreenCyclesItsTips ()
	{
		Scenes.AddToBuild ();
		Host.Load (0);
		var loading = GameObject.Find ("Loading").GetComponent<LoadingScene> ();
		Host.Step (1 / 60f);
		Assert.Equal (loading.texts [0], loading.text.text);
		// The loading scene shows its first tip and moves on to Game within one frame.
		Assert.Equal ("Game", Application.loadedLevelName);
		Host.Run (0.1f);
		var screen = manager.loadingScreen.GetComponent<LoadingScene> ();
		manager.loadingScreen.SetActive (true);
		Assert.Contains (screen.text.text, screen.texts);
		var shown = new HashSet<string> ();
		// Fourteen seconds of the loading screen show exactly three tips, so it cycles through
		// them on a timer.
		for (int second = 0; second < 14; second++) {
			Host.Run (1);
			shown.Add (screen.text.text);
		}
		Assert.Equal (3, shown.Count);
	}

	[Fact]
	public void MainMenuPlaysOpensOptionsSlidesTheGamesPanelAndExits ()
	{
		StartGame ();
		var menu = Scenes.menu;
		Assert.False (manager.toSetFalse [0].activeSelf);
		menu.options ();
		Assert.True (menu.optionsPanel.activeSelf);
		menu.optionsBack ();
		Assert.False (menu.optionsPanel.activeSelf);
		// The left button starts at 0.7 scale; pressing it moves the games panel 430 to the left.
		Assert.Equal (0.7f, menu.left.transform.localScale.x);
		var start = menu.gamesPanel.transform.position;
		Host.Use (menu.left);
		Assert.Equal (start.x - 430, menu.gamesPanel.transform.position.x);
		Assert.True (menu.right.gameObject.activeSelf);
		Host.Use (menu.right);
		// The right button brings the panel back over 2 seconds, restores the left button's scale
		// and then hides itself.
		Host.Run (2);
		Near (start, menu.gamesPanel.transform.position);
		Near (Vector3.one, menu.left.transform.localScale);
		Assert.False (menu.right.gameObject.activeSelf);
		menu.OpenUrl ("https://example.com/games");
		Assert.Contains ("OpenURL https://example.com/games", log.ToString ());
		Host.Use (Scenes.playButton);
		Assert.False (manager.mainMenuCamera.activeSelf);
		Assert.True (manager.gameCamera.activeSelf);
		Assert.True (manager.toSetFalse [0].activeSelf);
		Assert.True (manager.controlOne [0].activeSelf);
		Assert.False (menu.gameObject.activeSelf);
		menu.exit ();
		Assert.True (Host.quit);
	}

	[Fact]
	public void OptionsSaveTheControlsVolumesAndWheelAngle ()
	{
		StartGame ();
		var opt = Scenes.menu.opt;
		Scenes.menu.options ();
		Host.Use (opt.controlZero, () => {
			opt.controlZero.isOn = true;
			opt.controlOne.isOn = false;
		});
		Host.Use (opt.backgroundSoundSlider, () => opt.backgroundSoundSlider.value = 0.25f);
		Host.Use (opt.FxSlider, () => opt.FxSlider.value = 0.5f);
		Host.Use (opt.wheelSlider, () => opt.wheelSlider.value = 400);
		// Control defaults to 1 here, so reading 0 shows the toggle wrote it.
		Assert.Equal (0, PlayerPrefs.GetInt ("Control", 1));
		Assert.Equal (0.25f, PlayerPrefs.GetFloat ("Background"));
		Assert.Equal (0.5f, PlayerPrefs.GetFloat ("FxValue"));
		Assert.Equal (0.25f, manager.backSound.GetComponent<AudioSource> ().volume);
		Assert.Equal (400, PlayerPrefs.GetInt ("wheelAngle"));
		Host.Use (Scenes.playButton);
		Assert.True (manager.controlZero [0].activeSelf);
		Assert.False (manager.controlOne [0].activeSelf);
		Host.Load (1);
		Host.Run (0.1f);
		// After a reload the options read the saved wheel angle and control back into their
		// widgets.
		Assert.Equal (400, Scenes.menu.opt.wheelSlider.value);
		Assert.True (Scenes.menu.opt.controlZero.isOn);
	}

	[Fact]
	public void LevelEntriesOpenUpToTheUnlockedLevelAndOfferItsStart ()
	{
		PlayerPrefs.SetInt ("LevelsUnlocked", 1);
		StartGame ();
		// With LevelsUnlocked at 1, levels 1 and 2 are open and only the third barricade stays up.
		Assert.Equal (new[] { false, false, true }, Scenes.levels.barricades.Select (b => b.activeSelf));
		Host.Trigger ("OnTriggerStay", player, Scenes.entries [1].gameObject);
		Assert.True (Scenes.startButton.gameObject.activeSelf);
		// Standing at entry 1 shows only spawn location 1 and offers the start button.
		Assert.Equal (new[] { false, true, false }, Scenes.trigger.spawnlocations.Select (s => s.activeSelf));
		Host.Trigger ("OnTriggerExit", player, Scenes.entries [1].gameObject);
		Assert.False (Scenes.startButton.gameObject.activeSelf);
	}

	[Fact]
	public void StartingALevelSetsItUpThenShowsTheControlsTimerAndProgress ()
	{
		StartGame ();
		var trigger = Scenes.trigger;
		Host.Use (Scenes.playButton);
		Host.Trigger ("OnTriggerStay", player, Scenes.entries [1].gameObject);
		Host.Use (Scenes.startButton);
		Assert.True (trigger.levelLoading.activeSelf);
		Assert.True (manager.lawnMowers [0].GetComponentInChildren<BladeRotator> ().enabled);
		Near (trigger.spawnlocations [1].transform.position, player.transform.position);
		Assert.Equal (new[] { false, true, false }, trigger.Grass.Select (g => g.activeSelf));
		// Entry 1 is level 2, so currentLevel is stored as 2 and only that level's grass is shown.
		Assert.Equal (2, PlayerPrefs.GetInt ("currentLevel"));
		Assert.False (manager.controlOne [0].activeSelf);
		// The level loads for about 2 seconds before the controls, timer and progress text appear.
		Host.Run (2.1f);
		Assert.False (trigger.levelLoading.activeSelf);
		Assert.True (manager.controlOne [0].activeSelf);
		Assert.True (manager.timeSlider.gameObject.activeSelf);
		Assert.Equal ("0%", manager.gameText.text);
		Assert.True (manager.initialMessagePanel.activeSelf);
		// The opening message is gone 3.5 s later.
		Host.Run (3.5f);
		Assert.False (manager.initialMessagePanel.activeSelf);
	}

	[Fact]
	public void MowingCountsGrassAndFlowersAndShowsProgressAgainstTheClock ()
	{
		StartGame ();
		EnterLevel (1);
		Cut (1, "Flowers");
		Assert.Equal (1, PlayerPrefs.GetInt ("flowersCutted"));
		// A cut flower is removed and counted in PlayerPrefs, and the warning panel shows for
		// under 3 seconds.
		Assert.Null (GameObject.FindGameObjectWithTag ("Flowers"));
		Assert.True (manager.flowerWarningPanel.activeSelf);
		Host.Run (3);
		Assert.False (manager.flowerWarningPanel.activeSelf);
		// Level 1 has 4 grass pieces: 2 cut is 50%, below the passing share, so the text is red
		// and skip is hidden.
		Cut (2);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("Grass").Length);
		Assert.Equal ("50%", manager.gameText.text);
		Assert.Equal (red, manager.gameText.color);
		Assert.False (manager.skipButton.activeSelf);
		// 3 of 4 is 75%, which passes: the text turns green and the skip button appears.
		Cut (1);
		Assert.Equal ("75%", manager.gameText.text);
		Assert.Equal (green, manager.gameText.color);
		Assert.True (manager.postMessagePanel.activeSelf);
		Assert.True (manager.skipButton.activeSelf);
		float left = manager.timeSlider.value;
		// 60 seconds less the time spent so far leaves between 56 and 57.
		Assert.InRange (left, 56, 57);
		Host.Run (56);
		Assert.Equal (left - 56, manager.timeSlider.value, 1);
		Assert.False (manager.LevelCompletePanel.activeSelf);
		// Once the time is spent at 75%, the level ends as complete rather than game over.
		Host.Run (1);
		Assert.True (manager.LevelCompletePanel.activeSelf);
		Assert.False (manager.gameoverPanel.activeSelf);
	}

	[Fact]
	public void TimeRunningOutUnderSeventyPercentIsGameOver ()
	{
		StartGame ();
		EnterLevel (1);
		// 2 of 4 pieces is 50%, under 70%, so the time running out ends the game and hides the
		// controls.
		Cut (2);
		Host.Run (60);
		Assert.Equal (0, manager.timeSlider.value);
		Assert.True (manager.gameoverPanel.activeSelf);
		Assert.False (manager.LevelCompletePanel.activeSelf);
		Assert.False (manager.controlOne [0].activeSelf);
		Assert.False (manager.toSetFalse [0].activeSelf);
		Assert.True (manager.blur.enabled);
	}

	[Fact]
	public void LevelCompletePaysFiveTimesTheLevelDoubledWhenPerfectLessTheFlowersShare ()
	{
		PlayerPrefs.SetInt ("cash", 20);
		StartGame ();
		EnterLevel (1);
		// Level 1 pays 5 x 1 = 5, doubled to 10 for a perfect cut, taking cash from 20 to 30.
		Cut (4);
		Assert.True (manager.LevelCompletePanel.activeSelf);
		Assert.Equal ("100%", manager.grassPercentage.text);
		Assert.Equal ("10$", manager.moneyEarned.text);
		Assert.Equal ("30$", manager.cashText.text);
		Assert.Equal (30, PlayerPrefs.GetInt ("cash"));
		// LevelsUnlocked still reads 1, yet after the reload barricade 1 is down and level 2 can
		// be entered.
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelsUnlocked"));
		Host.Load (1);
		Host.Run (0.1f);
		Assert.False (Scenes.levels.barricades [1].activeSelf);
		EnterLevel (2);
		Cut (3);
		Host.Run (1);
		// All of level 2's flowers are cut, so the flowers' share takes the whole pay and cash
		// stays at 30.
		Cut (1, "Flowers");
		Host.Run (90);
		Assert.Equal ("100%", manager.flowersPercentage.text);
		Assert.Equal ("0$", manager.moneyEarned.text);
		Assert.Equal (30, PlayerPrefs.GetInt ("cash"));
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelsUnlocked"));
	}
}
