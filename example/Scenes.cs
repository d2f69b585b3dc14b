/*
 * Builds the game's two scenes in code, in the build order the host keeps: AddToBuild lists
 * LoadScene at index 0 and Game at index 1, and Host.Load runs the chosen method, whose objects
 * join the host's scene as they are created. Make does the shared work of naming, tagging,
 * parenting and activating each object, while Game fills the scene fields by hand and wires UI
 * controls to their handlers through Selectable.listeners. The static fields hold objects that
 * Program drives from outside; they stay null until Game runs, and each later build of Game
 * replaces them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's scenes in build order, built in code as the engine would load them from the scene
/// files: just the objects that the scripts reference or look up, their fields filled as in the
/// inspector, each panel a plain GameObject (no art).
/// </summary>
public static class Scenes
{
	public static GameManager manager;
	public static MainMenuScript menu;
	public static LevelTrigger trigger;
	public static EnterieCheck[] entries;
	public static levelManager levels;
	public static PropertyPurchase purchase;
	public static GameObject[] properties;
	public static Button playButton, startButton, watchButton;

	static readonly string[] tips = {
		"Mow the lawn before the timer runs out.",
		"Avoid the flowers!",
		"Earn cash to buy mowers and properties."
	};

	public static void AddToBuild ()
	{
		// The order of these two calls is the build index, so adding a scene ahead of them shifts
		// every index that Host.Load and Application.LoadLevel use.
		Host.AddScene ("LoadScene", LoadScene);
		Host.AddScene ("Game", Game);
	}

	/// <summary>
	/// SetActive comes after SetParent because activeInHierarchy depends on the parent: an object
	/// made active under an inactive parent stays hidden until that parent is shown.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		if (parent != null)
			g.transform.SetParent (parent.transform);
		g.SetActive (active);
		return g;
	}

	static T Make<T> (string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		// The component is added after Make has set the active state, so a script on an inactive
		// object is only marked as seen at the next host step, and its Awake waits until its
		// object is shown in the hierarchy.
		return Make (name, parent, active).AddComponent<T> ();
	}

	static Slider MakeSlider (string name, GameObject parent, float max, float value)
	{
		var slider = Make<Slider> (name, parent);
		// The maximum must be set before the value, since Slider clamps to its current range: for
		// (5, 5) in the other order, value 5 would be clamped to the default maximum of 1 and stay
		// 1 after the maximum became 5.
		slider.maxValue = max;
		slider.value = value;
		return slider;
	}

	static LoadingScene MakeLoading (string name, bool active)
	{
		var loading = Make<LoadingScene> (name, null, active);
		// The tips array is shared by reference, so every loading screen holds the same three
		// strings.
		loading.texts = tips;
		loading.text = Make<Text> ("Tip", loading.gameObject);
		return loading;
	}

	static void LoadScene ()
	{
		MakeLoading ("Loading", true);
	}

	static void Game ()
	{
		var music = Make<AudioSource> ("BackgroundMusic");
		// Both cameras carry the MainCamera tag, but Camera.main only sees objects active in the
		// hierarchy, so it gives the menu camera until the game camera is shown.
		var menuCamera = Make ("MenuCamera", null, true, "MainCamera");
		menuCamera.AddComponent<Camera> ();
		var gameCamera = Make ("GameCamera", null, false, "MainCamera");
		gameCamera.AddComponent<Camera> ();
		var blur = gameCamera.AddComponent<BlurOptimized> ();
		blur.enabled = false;

		manager = Make<GameManager> ("GameManager");
		manager.levelTimes = new[] { 60, 90, 120 };
		manager.backSound = music.gameObject;
		manager.mainMenuCamera = menuCamera;
		manager.gameCamera = gameCamera;
		manager.blur = blur;
		// These objects start inactive, so GameObject.Find and the tag searches skip them until
		// SetActive(true) is called on them.
		manager.gameText = Make<Text> ("Progress", null, false);
		manager.cashText = Make<Text> ("Cash");
		// Made with the default range 0 to 1, so a value set before maxValue is raised is clamped
		// to 1.
		manager.timeSlider = Make<Slider> ("Timer", null, false);
		manager.initialMessagePanel = Make ("InitialMessage", null, false);
		manager.flowerWarningPanel = Make ("FlowerWarning", null, false);
		manager.postMessagePanel = Make ("PostMessage", null, false);
		manager.skipButton = Make ("SkipButton", null, false);
		manager.shopPanel = Make ("ShopPanel", null, false);
		manager.pausePanel = Make ("PausePanel", null, false);
		manager.loadingScreen = MakeLoading ("LoadingScreen", false).gameObject;
		manager.controlOne = new[] { Make ("SteeringWheel", null, false), Make ("Pedals", null, false) };
		manager.controlZero = new[] { Make ("Joystick", null, false) };
		manager.toSetFalse = new[] { Make ("PauseButton"), Make ("ShopButton") };

		manager.LevelCompletePanel = Make ("LevelCompletePanel", null, false);
		// Content is itself active but sits under the inactive panel, so its texts stay hidden
		// until LevelCompletePanel is shown, while their fields can still be written.
		var content = Make ("Content", manager.LevelCompletePanel);
		manager.moneyEarned = Make<Text> ("MoneyEarned", content);
		manager.grassPercentage = Make<Text> ("GrassPercentage", content);
		manager.flowersPercentage = Make<Text> ("FlowersPercentage", content);
		Make ("TextPanel", content, false);
		manager.adsPanelSlider = MakeSlider ("AdsSlider", Make ("AdsPanel", content, false), 5, 5);

		manager.gameoverPanel = Make ("GameOverPanel", null, false);
		manager.adPanel = Make ("AdPanel", manager.gameoverPanel);
		manager.adtext = Make<Text> ("AdText", manager.adPanel);
		manager.adSlider = MakeSlider ("AdSlider", manager.adPanel, 5, 5);
		watchButton = Make<Button> ("WatchButton", manager.adPanel);
		// Assigning with = replaces any handler set before; Host.Use then calls this one.
		watchButton.listeners = manager.OnWatchVideoBtn;

		manager.ads = Make<adds> ("Ads");

		var opt = Make<options> ("OptionsPanel", null, false);
		opt.backSound = music.gameObject;
		opt.controlOne = Make<Toggle> ("SteeringControl", opt.gameObject);
		opt.controlZero = Make<Toggle> ("JoystickControl", opt.gameObject);
		// The chained assignment gives both toggles the same handler, and both sliders below share
		// one handler the same way.
		opt.controlOne.listeners = opt.controlZero.listeners = opt.OnToggleChange;
		opt.backgroundSoundSlider = MakeSlider ("MusicVolume", opt.gameObject, 1, 1);
		opt.FxSlider = MakeSlider ("FxVolume", opt.gameObject, 1, 1);
		opt.backgroundSoundSlider.listeners = opt.FxSlider.listeners = opt.OnSliderValueChanged;
		// One slider serves both options and manager: range 0 to 450, starting at 285.
		opt.wheelSlider = manager.wheelSlider = MakeSlider ("WheelAngle", opt.gameObject, 450, 285);
		opt.wheelSlider.listeners = manager.steeringWheelAngle;

		// The same MainMenuScript component is reached both as manager.script and as Scenes.menu.
		menu = manager.script = Make<MainMenuScript> ("MainMenu");
		menu.manager = manager;
		menu.opt = opt;
		menu.ads = manager.ads;
		menu.optionsPanel = opt.gameObject;
		menu.mainMenuCamera = menuCamera;
		menu.gameCamera = gameCamera;
		menu.objectsToDisable = manager.toSetFalse;
		menu.gamesPanel = Make ("GamesPanel", menu.gameObject);
		menu.left = Make<Button> ("Left", menu.gameObject);
		menu.left.listeners = menu.panelOut;
		// Right starts inactive, so Host.Use refuses it until it is shown.
		menu.right = Make<Button> ("Right", menu.gameObject, false);
		menu.right.listeners = menu.panelIn;
		playButton = Make<Button> ("PlayButton", menu.gameObject);
		playButton.listeners = menu.play;
		menu.playButton = playButton.gameObject;

		var player = Make ("Player");
		// The player carries a Collider so Host.Trigger can hand it to an entry's handler and give
		// the PropertyPurchase on it the entry's Collider.
		player.AddComponent<Collider> ();
		purchase = player.AddComponent<PropertyPurchase> ();
		purchase.cashText = manager.cashText;
		purchase.buyButton = Make<Button> ("BuyButton", null, false);
		purchase.buyButton.listeners = purchase.OnPurchaseButtonClicked;
		Make<Text> ("Label", purchase.buyButton.gameObject);
		properties = new GameObject[3];
		string[] names = { "Castle", "House1", "Skyscraper" };
		for (int i = 0; i < 3; i++) {
			properties [i] = Make (names [i]);
			properties [i].AddComponent<Collider> ();
		}

		manager.lawnMowers = new GameObject[5];
		manager.lawnMowerButtons = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// All five mowers are active children of the player, tagged Cutter.
			var mower = Make ("LawnMower" + i, player, true, "Cutter");
			mower.AddComponent<Collider> ();
			mower.AddComponent<GrassCutter> ();
			var blades = Make<BladeRotator> ("Blades", mower);
			blades.speed = 720;
			blades.enabled = false;
			var button = Make<Image> ("MowerButton" + i, manager.shopPanel).gameObject;
			var select = button.AddComponent<Button> ();
			// A copy per pass is needed because the lambda would otherwise capture the single loop
			// variable i and see 5 once the loop ends.
			int index = i;
			select.listeners = () => manager.selectLawnMower (index);
			// Only the first mower's button can be used at the start.
			select.interactable = i == 0;
			// Prices run 100 apart from the first: i = 0 gives "$0", i = 4 gives "$400".
			Make<Text> ("Price", button).text = "$" + 100 * i;
			manager.lawnMowers [i] = mower;
			manager.lawnMowerButtons [i] = button;
		}

		trigger = Make<LevelTrigger> ("LevelTrigger");
		// The tag is set afterwards because the Make<T> overload takes no tag.
		trigger.gameObject.tag = "LevelTrigger";
		trigger.player = player.transform;
		trigger.levelLoading = Make ("LevelLoading", null, false);
		trigger.timer = manager.timeSlider.gameObject;
		trigger.progressText = manager.gameText.gameObject;
		trigger.initialtext = manager.initialMessagePanel;
		startButton = Make<Button> ("StartButton", null, false);
		startButton.listeners = trigger.startlevel;
		// The delegate calls handlers in the order added: trigger.startlevel first, then
		// manager.allowGrass.
		startButton.listeners += manager.allowGrass;
		trigger.startLevelButton = startButton.gameObject;
		trigger.spawnlocations = new GameObject[3];
		trigger.Grass = new GameObject[3];
		var entryParent = Make ("LevelEntries", null, true, "Disable");
		entries = new EnterieCheck[3];
		levels = Make<levelManager> ("LevelManager");
		levels.barricades = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			trigger.spawnlocations [i] = Make ("Spawn" + (i + 1));
			// Spawn points sit at x = 0, 100 and 200, each at z = 10.
			trigger.spawnlocations [i].transform.position = new Vector3 (100 * i, 0, 10);
			// Each level's grass starts inactive, so FindGameObjectsWithTag ("Grass") finds only
			// the four patches of a level whose parent has been shown.
			trigger.Grass [i] = Make ("GrassLevel" + (i + 1), null, false);
			for (int j = 0; j < 4; j++)
				Make ("Grass", trigger.Grass [i], true, "Grass").AddComponent<Collider> ();
			Make ("Flowers", trigger.Grass [i], true, "Flowers").AddComponent<Collider> ();
			entries [i] = Make<EnterieCheck> ("Entry" + (i + 1), entryParent);
			entries [i].gameObject.AddComponent<Collider> ();
			entries [i].startLevelButton = startButton.gameObject;
			entries [i].spawnLocations = trigger.spawnlocations;
			entries [i].spawnLocationsBool = new bool[3];
			// Each entry flags only its own spawn point: entry 2 (i = 1) gets false, true, false.
			entries [i].spawnLocationsBool [i] = true;
			levels.barricades [i] = Make ("Barricade" + (i + 1));
		}
	}
}
