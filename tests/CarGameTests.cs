/*
 * Drives the car game's finish, timeout and menu scripts and the scene utility scripts through
 * scenes built by lambdas on Host. Each scene is registered in build order, so Host.Load takes the
 * index of its AddScene call. GUI clicks go through Host.Click and are checked by the scene that
 * loads or by what Host.drawn recorded. PlaceTargetWithMouse uses a real camera, collider and
 * receiver so that its raycast and its message reach something.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.SceneUtils;
using Xunit;

/// <summary>The car game's screens and the sample utility scripts, in scenes listed by name as the
/// build settings would. GUI clicks land through the 480 x 320 layout, doubled on the 960 x 640
/// screen, in pixels from the bottom left.</summary>
public class CarGameTests : EngineTest
{
	/// <summary>
	/// SetTarget is private and has no caller in this file, yet the last test finds target set, so
	/// PlaceTargetWithMouse reaches it by name.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public Transform target;

		void SetTarget (Transform t)
		{
			target = t;
		}
	}

	[Fact]
	public void FinishCollisionTakesTheTimeLimitOfTheLoadedScene ()
	{
		finishCollision finish = null;
		// Every scene builds the same car with 50 seconds, so any change in timeLeft comes from
		// the scene's name.
		foreach (var name in new[] { "scene1", "scene2", "scene15", "garage" })
			Host.AddScene (name, () => {
				finish = Make<finishCollision> ("Car");
				finish.timeLeft = 50;
			});
		var limits = new List<float> ();
		// i follows the AddScene order: scene1 gives 80, scene2 155, scene15 272, and garage keeps
		// the 50 it started with.
		for (int i = 0; i < 4; i++) {
			Host.Load (i);
			Host.Step (0.02f);
			limits.Add (finish.timeLeft);
		}
		Assert.Equal (new float[] { 80, 155, 272, 50 }, limits);
	}

	[Fact]
	public void FinishedScreenSavesTheRecordAndLoadsTheNextSceneOrTheMenu ()
	{
		Host.AddScene ("mainMenu", () => { });
		Host.AddScene ("scene1", () => {
			var car = Make<finishCollision> ("Car");
			car.coins = 4;
			var screen = Make<finishedScreen> ("Finished");
			screen.carrr = car.gameObject;
			screen.goster = true;
		});
		Host.AddScene ("scene2", () => { });
		// The stored record of 50 with 4 coins becomes 100, and the old 50 is drawn as the high
		// score.
		PlayerPrefs.SetInt ("coinScore", 50);
		Host.Load (1);
		Host.Step (0.02f);
		Assert.Equal (100, PlayerPrefs.GetInt ("coinScore"));
		Assert.Equal (new[] { "", "Score : 100", "HighScore : 50" }, Host.drawn);
		// (560, 140) on screen is (280, 70) in the 480 x 320 layout, the button that goes on to
		// the next scene.
		Host.Click (560, 140);
		Host.Step (0.02f);
		Assert.Equal ("scene2", Application.loadedLevelName);
		// Reloading scene1 builds a fresh screen, so the second click is not a leftover of the
		// first.
		Host.Load (1);
		Host.Click (380, 140);
		Host.Step (0.02f);
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TimeoutScreenRestartsTheLevelOrExitsToTheMenu ()
	{
		int builds = 0;
		Host.AddScene ("mainMenu", () => { });
		Host.AddScene ("scene3", () => {
			builds++;
			Make<timeoutScreen> ("Timeout");
		});
		Host.Load (1);
		Host.Click (380, 300);
		Host.Step (0.02f);
		// Two builds show the restart button reloaded scene3 rather than moving to another scene.
		Assert.Equal (2, builds);
		Host.Click (570, 300);
		Host.Step (0.02f);
		Assert.Equal ("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CarMenuShowsTheRecordLoadsItsScenesAndSwitchesTheSound ()
	{
		AudioSource music = null;
		Host.AddScene ("mainMenu", () => music = Make<mainMenu> ("Menu").gameObject.AddComponent<AudioSource> ());
		Host.AddScene ("testdrive", () => { });
		Host.AddScene ("levelSelectMenu", () => { });
		PlayerPrefs.SetInt ("coinScore", 300);
		Host.Load (0);
		Host.Step (0.02f);
		Assert.Equal (new[] { "300" }, Host.drawn);
		Assert.True (music.isPlaying);
		// The same sound button at (800, 80) is clicked twice: the first stops the music and the
		// second starts it again.
		Host.Click (800, 80);
		Host.Step (0.02f);
		Assert.False (music.isPlaying);
		Host.Click (800, 80);
		Host.Step (0.02f);
		Assert.True (music.isPlaying);
		Host.Click (600, 260);
		Host.Step (0.02f);
		Assert.Equal ("testdrive", Application.loadedLevelName);
		Host.Load (0);
		Host.Click (600, 380);
		Host.Step (0.02f);
		Assert.Equal ("levelSelectMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuSceneLoaderMakesOneCopyOfTheMenu ()
	{
		var menuUI = new GameObject ("MenuUI") { tag = "Menu" };
		Make<MenuSceneLoader> ("Loader").menuUI = menuUI;
		Host.Run (0.1f);
		// Exactly one clone after a tenth of a second shows the loader copies menuUI once, not
		// once per frame.
		Assert.Equal (new[] { "MenuUI", "MenuUI(Clone)" }, System.Array.ConvertAll (GameObject.FindGameObjectsWithTag ("Menu"), g => g.name));
	}

	[Fact]
	public void SceneAndUrlLoaderClosesThePauseMenuThenLoadsOrOpensTheUrl ()
	{
		SceneAndURLLoader loader = null;
		Host.AddScene ("menu", () => {
			loader = Make<SceneAndURLLoader> ("Loader");
			Make<PauseMenu> ("PauseMenu").transform.SetParent (loader.transform);
		});
		Host.AddScene ("level", () => { });
		Host.Load (0);
		Host.Step (0.02f);
		// A timeScale of 0 stands for a paused game; loading a scene through the loader must set
		// it back to 1.
		Time.timeScale = 0;
		loader.SceneLoad ("level");
		Host.Step (0.02f);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("level", Application.loadedLevelName);
		loader.LoadURL ("https://example.com/");
		Assert.Contains ("OpenURL https://example.com/", log.ToString ());
	}

	[Fact]
	public void LevelResetReloadsTheSceneByItsPath ()
	{
		int builds = 0;
		LevelReset reset = null;
		Host.AddScene ("menu", () => { });
		Host.AddScene ("track", () => {
			builds++;
			reset = Make<LevelReset> ("Reset");
		});
		Host.Load (1);
		reset.OnPointerClick (new PointerEventData ());
		Host.Step (0.02f);
		// The second build shows the click reloaded the current track.
		Assert.Equal (2, builds);
	}

	[Fact]
	public void PlaceTargetWithMouseMovesAboveTheClickedSurface ()
	{
		var camera = Make<Camera> ("Camera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 10, 0);
		// Turning 90 degrees about x points the camera straight down from 10 units above the
		// ground.
		camera.transform.rotation = Quaternion.Euler (90, 0, 0);
		var ground = Make<Collider> ("Ground").transform;
		ground.localScale = new Vector3 (4, 1, 4);
		var receiver = Make<Receiver> ("Receiver");
		var place = Make<PlaceTargetWithMouse> ("Target");
		place.setTargetOn = receiver.gameObject;
		place.transform.position = new Vector3 (5, 5, 5);
		Host.Step (0.02f);
		// (10, 10) is near the corner, where the downward ray misses the 4 x 4 ground, so neither
		// the target nor the receiver changes.
		Host.Click (10, 10);
		Host.Step (0.02f);
		Near (new Vector3 (5, 5, 5), place.transform.position);
		Assert.Null (receiver.target);
		// (480, 320) is the screen's centre, so the ray hits the ground at the origin and the
		// target lands at (0, 2, 0).
		Host.Click (480, 320);
		Host.Step (0.02f);
		Near (new Vector3 (0, 2, 0), place.transform.position);
		Assert.Same (place.transform, receiver.target);
	}
}
