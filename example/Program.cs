using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's start: does the engine's host part. It loads scene 0, runs frames at 60 a second and
/// plays level 1 once as a player would, printing what the screen shows.
/// </summary>
public static class Program
{
	static void Show (string what)
	{
		Console.WriteLine ("> " + what);
	}

	public static void Main ()
	{
		Scenes.AddToBuild ();
		Host.Load (0);
		Host.Run (1);
		var manager = Scenes.manager;
		Show ("Main menu; cash " + manager.cashText.text);

		Host.Use (Scenes.playButton);
		Host.Run (0.5f);
		Show ("Play pressed; game camera on: " + manager.gameCamera.activeSelf);

		Host.Trigger ("OnTriggerStay", Scenes.purchase.gameObject, Scenes.entries [0].gameObject);
		Show ("At level 1's entry; start button shown: " + Scenes.startButton.gameObject.activeSelf);
		Host.Use (Scenes.startButton);
		Host.Run (2.5f);
		Show ("Level " + PlayerPrefs.GetInt ("currentLevel") + " started; time left " + manager.timeSlider.value.ToString ("F0") + " s");

		var mower = manager.lawnMowers.First (m => m.activeSelf);
		foreach (var grass in GameObject.FindGameObjectsWithTag ("Grass")) {
			Host.Trigger ("OnTriggerEnter", mower, grass);
			Host.Run (0.5f);
			Show ("Progress " + manager.gameText.text + (manager.postMessagePanel.activeSelf ? ", 70% reached" : ""));
			if (manager.LevelCompletePanel.activeSelf)
				break;
		}
		Show ("Level complete: grass " + manager.grassPercentage.text + ", flowers " + manager.flowersPercentage.text);
		Show ("Money earned " + manager.moneyEarned.text + "; cash " + manager.cashText.text);
	}
}
