/*
 * Plays the lawn game through its scenes to check ads, rewarded time, the pause and shop panels,
 * buying mowers and properties, and retrying. Each test calls StartGame and usually EnterLevel,
 * then reads the manager's panels, PlayerPrefs and the logged ad calls. Interstitials are counted
 * in the captured log, so a count checks both that an ad was shown and how many.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The lawn game's ads, rewarded time, pause, shop, properties and retry, through the
/// example's scenes.</summary>
public class ExtrasTests : EngineTest
{
	int Interstitials ()
	{
		// Each interstitial logs this line once, so the count is the number shown since the test
		// began.
		return Regex.Matches (log.ToString (), "Interstitial shown").Count;
	}

	[Fact]
	public void AdsShowABannerAndInterstitialsOnPauseGameOverAndAPerfectLevel ()
	{
		StartGame ();
		Assert.Contains ("Banner shown", log.ToString ());
		EnterLevel (1);
		manager.pause ();
		// The interstitial comes after a delay: by 0.6 s after pausing it has been shown once.
		Host.Run (0.6f);
		Assert.Equal (1, Interstitials ());
		manager.resume ();
		// Level 1 runs out in 60 seconds, which brings up the ad panel.
		Host.Run (60);
		Assert.True (manager.adPanel.activeSelf);
		// 4 more seconds leave the count at 1; by 5.5 s the second interstitial has shown and the
		// panel has closed.
		Host.Run (4);
		Assert.Equal (1, Interstitials ());
		Host.Run (1.5f);
		Assert.Equal (2, Interstitials ());
		Assert.False (manager.adPanel.activeSelf);
		Assert.True (manager.LevelCompletePanel.transform.GetChild (0).GetChild (3).gameObject.activeSelf);
		Host.Load (1);
		Host.Run (0.1f);
		EnterLevel (1);
		// Cutting all 4 pieces of level 1 is a perfect level; its interstitial comes between 0.9
		// and 1.1 s later.
		Cut (4);
		Host.Run (0.9f);
		Assert.Equal (2, Interstitials ());
		Host.Run (0.2f);
		Assert.Equal (3, Interstitials ());
	}

	[Fact]
	public void TheRewardedVideoGivesBackTimeAfterAGameOver ()
	{
		StartGame ();
		EnterLevel (1);
		Host.Run (60);
		Assert.True (Host.Use (Scenes.watchButton));
		Assert.False (manager.gameoverPanel.activeSelf);
		Assert.True (manager.controlOne [0].activeSelf);
		Assert.False (manager.blur.enabled);
		// The video gives back a fifth of the slider: with a maximum of 60 that is 12, and one
		// second later 11 is left.
		Assert.Equal (manager.timeSlider.maxValue / 5, manager.timeSlider.value);
		Host.Run (1);
		Assert.Equal (11, manager.timeSlider.value, 0);
	}

	[Fact]
	public void WithNoVideoReadyTheWatchButtonGoes ()
	{
		StartGame ();
		EnterLevel (1);
		Host.Run (60);
		// After Advertisement.Reset no video is ready, so the button hides itself and the
		// game-over panel stays.
		Advertisement.Reset ();
		Host.Use (Scenes.watchButton);
		Assert.Equal ("NO VIDEO AVAILABLE THIS TIME", manager.adtext.text);
		Assert.False (Scenes.watchButton.gameObject.activeSelf);
		Assert.True (manager.gameoverPanel.activeSelf);
	}

	[Fact]
	public void PauseAndShopHideOnlyWhatWasShownAndStopTimeUntilBack ()
	{
		StartGame ();
		EnterLevel (1);
		var hud = manager.toSetFalse;
		// hud[1] is hidden before opening a panel; it must still be hidden after going back, so
		// back restores only what open hid.
		hud [1].SetActive (false);
		foreach (var (open, back) in new (Action, Action)[] { (manager.pause, manager.resume), (manager.openShop, manager.shopPanelBack) }) {
			open ();
			Assert.True (manager.pausePanel.activeSelf || manager.shopPanel.activeSelf);
			Assert.False (hud [0].activeSelf);
			Assert.True (manager.blur.enabled);
			Assert.False (manager.controlOne [0].activeSelf);
			// Time keeps running for 0.4 s after opening and has stopped by 0.6 s.
			Host.Run (0.4f);
			Assert.Equal (1, Time.timeScale);
			Host.Run (0.2f);
			Assert.Equal (0, Time.timeScale);
			back ();
			Assert.Equal (new[] { true, false }, hud.Select (g => g.activeSelf));
			Assert.False (manager.blur.enabled);
			Assert.True (manager.controlOne [0].activeSelf);
			Assert.Equal (1, Time.timeScale);
			Assert.False (manager.pausePanel.activeSelf || manager.shopPanel.activeSelf);
		}
		// Resuming right after pausing must cancel the delayed stop, so time still runs 0.6 s
		// later.
		manager.pause ();
		manager.resume ();
		Host.Run (0.6f);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void TheMowerShopSellsEachMowerOnceAndKeepsTheChoice ()
	{
		PlayerPrefs.SetInt ("cash", 250);
		StartGame ();
		Host.Use (Scenes.playButton);
		manager.openShop ();
		Func<int, Button> button = i => manager.lawnMowerButtons [i].GetComponent<Button> ();
		// With 250 cash only the first three mowers can be bought.
		Assert.Equal (new[] { true, true, true, false, false }, Enumerable.Range (0, 5).Select (i => button (i).interactable));
		Assert.True (Host.Use (button (2)));
		// Buying mower 2 leaves 50, so it cost 200; mower 1 then goes out of reach while mower 0
		// stays usable.
		Assert.Equal ("50$", manager.cashText.text);
		Assert.False (manager.lawnMowerButtons [2].GetComponentInChildren<Text> ().enabled);
		Assert.Equal (new[] { false, false, true, false, false }, manager.lawnMowers.Select (m => m.activeSelf));
		Assert.Equal (new[] { true, false, true, false, false }, Enumerable.Range (0, 5).Select (i => button (i).interactable));
		Host.Use (button (0));
		Host.Use (button (2));
		// Choosing mowers 0 and 2 again costs nothing, as each is sold once.
		Assert.Equal (50, PlayerPrefs.GetInt ("cash"));
		manager.shopPanelBack ();
		EnterLevel (1);
		Cut (4);
		// The perfect level 1 pays 10, taking cash from 50 to 60.
		Assert.Equal (60, PlayerPrefs.GetInt ("cash"));
		Host.Load (1);
		Host.Run (0.1f);
		Assert.Equal (new[] { false, false, true, false, false }, manager.lawnMowers.Select (m => m.activeSelf));
	}

	[Fact]
	public void APropertyIsOfferedWhileStandingAtItAndSoldOnce ()
	{
		PlayerPrefs.SetInt ("cash", 300);
		StartGame ();
		Host.Use (Scenes.playButton);
		var buy = Scenes.purchase.buyButton;
		GameObject castle = Scenes.properties [0], house = Scenes.properties [1];
		Host.Trigger ("OnTriggerStay", player, castle);
		Assert.True (buy.gameObject.activeSelf);
		// The castle costs 6000, more than the 300 held, so the buy fails.
		Assert.Equal ("BUY" + Environment.NewLine + "$6000", buy.GetComponentInChildren<Text> ().text);
		Assert.False (Host.Use (buy));
		Host.Trigger ("OnTriggerExit", player, castle);
		Assert.False (buy.gameObject.activeSelf);
		Host.Trigger ("OnTriggerStay", player, house);
		// The house leaves 50 of 300, so it cost 250; once bought it is not offered again, and
		// calling the purchase directly charges nothing.
		Assert.True (Host.Use (buy));
		Assert.Equal ("50$", manager.cashText.text);
		Assert.False (buy.gameObject.activeSelf);
		Host.Trigger ("OnTriggerStay", player, house);
		Assert.False (buy.gameObject.activeSelf);
		Scenes.purchase.OnPurchaseButtonClicked ();
		Assert.Equal (50, PlayerPrefs.GetInt ("cash"));
	}

	[Fact]
	public void RetrySkipsTheMenuAndMainMenuShowsIt ()
	{
		StartGame ();
		EnterLevel (1);
		Host.Run (60);
		manager.Retry ();
		Assert.True (manager.loadingScreen.activeSelf);
		Host.Step (1 / 60f);
		// Retry goes through LoadScene and then Game, where the menu is skipped and play resumes.
		Assert.Equal ("LoadScene", Application.loadedLevelName);
		Host.Run (0.1f);
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.False (Scenes.menu.gameObject.activeSelf);
		Assert.True (manager.gameCamera.activeSelf);
		Assert.True (manager.controlOne [0].activeSelf);
		manager.pause ();
		Host.Run (0.6f);
		// MainMenu is called while paused, so it must set timeScale back to 1.
		manager.MainMenu ();
		Assert.True (manager.loadingScreen.activeSelf);
		Host.Run (0.1f);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Scenes.menu.gameObject.activeSelf);
		Assert.True (manager.mainMenuCamera.activeSelf);
	}
}
