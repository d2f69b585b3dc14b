/*
 * Runs a mowing level's timer, scoring, end screens and mower shop, with progress kept in
 * PlayerPrefs. Update waits until a LevelTrigger reports allowCalculation, then each frame counts
 * the time slider down and turns the "grassCutted" and "flowersCutted" counters into percentages
 * of the tagged objects that allowGrass collected, so allowGrass must run first or Update reads a
 * null array. Reaching 70% shows a message and lets the time-out end the level as complete, 100%
 * completes it at once, and a time-out below 70% shows game over. Pause and the shop both hide the
 * active HUD objects into one shared list that resume and shopPanelBack restore.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class GameManager : MonoBehaviour
{

	//grass property starts
	public Text gameText;
	public Text cashText;
	/// <summary>
	/// Seconds allowed per level, indexed by currentLevel minus one, so level 1 reads element 0.
	/// </summary>
	public int[] levelTimes;
	//grass property end

	GameObject[] grass;
	GameObject[] flowers;

	/// <summary>
	/// Share of the grass collected by allowGrass that has been cut, from 0 to 100.
	/// </summary>
	float grassPercent;
	float elapsedTime;
	float flowerPercent;
	/// <summary>
	/// Keeps the 70% message and the switch to allowLevelComplete to a single frame per session.
	/// </summary>
	bool found;
	/// <summary>
	/// Once true, running out of time completes the level instead of ending the game.
	/// </summary>
	bool allowLevelComplete;
	public GrassCutter cutter;
	public GameObject LevelCompletePanel;
	public GameObject gameoverPanel;
	public GameObject initialMessagePanel;
	public GameObject flowerWarningPanel;
	public GameObject postMessagePanel;
	public GameObject skipButton;
	public GameObject steeringWheel;
	public GameObject shopPanel;
	public Text moneyEarned;
	public Text grassPercentage;
	public Text flowersPercentage;
	public Slider timeSlider;
	GameObject[] triggers;
	/// <summary>
	/// Gates the per-frame timing and scoring in Update; cleared on game over and level complete so
	/// each runs once.
	/// </summary>
	bool allow;
	/// <summary>
	/// Set when every piece of grass is cut, which doubles the payout in levelComplete.
	/// </summary>
	bool isPerfect;
	int levelsUnlocked;
	int cash;
	int moneyToAdd;



	int count;
	/// <summary>
	/// The control set used when the "Control" preference is 0; controlOne is the set used when it
	/// is 1.
	/// </summary>
	public GameObject[] controlZero;
	public GameObject[] controlOne;

	public GameObject[] lawnMowerButtons;
	public GameObject[] lawnMowers;
	/// <summary>
	/// HUD objects hidden while an end screen, pause or shop panel is showing.
	/// </summary>
	public GameObject[] toSetFalse;

	public GameObject pausePanel;
	public GameObject mainMenuPanel;
	public GameObject gameCamera;
	public GameObject mainMenuCamera;
	public GameObject loadingScreen;
	public GameObject backSound;
	public Slider wheelSlider;

	public MainMenuScript script;
	public BlurOptimized blur;

	public Slider adSlider;
	public Text adtext;
	public GameObject adPanel;
	public adds ads;

	GameObject textPanel;
	GameObject adsPanel;

	public Slider adsPanelSlider;
	/// <summary>
	/// Stops polling the triggers once one of them has started the level.
	/// </summary>
	bool startFound;
	/// <summary>
	/// While true, Update drains both ad countdown sliders.
	/// </summary>
	bool startVideoSlider;
	bool allowAddRewardedTime;
	// Use this for initialization
	void Start ()
	{
		allowAddRewardedTime = false;
		backSound.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Background", 1);
		// Time.timeScale persists across scene loads, so a session left paused at 0 by pause or
		// the shop is restarted at normal speed here.
		Time.timeScale = 1;
		// Only triggers active at this moment are found and polled by Update.
		triggers = GameObject.FindGameObjectsWithTag ("LevelTrigger");
		gameText.text = "0%";
		allow = false;
		levelsUnlocked = PlayerPrefs.GetInt ("LevelsUnlocked", 0);
		cash = PlayerPrefs.GetInt ("cash", 0);
		cashText.text = cash.ToString () + "$";
		// Highlights the saved mower and greys the rest; lawnMowerButtons needs at least as many
		// entries as lawnMowers.
		for (int i=0; i<lawnMowers.Length; i++) {
			if (i == PlayerPrefs.GetInt ("CurrentLawnMower", 0)) {
				lawnMowers [i].SetActive (true);
				lawnMowerButtons [i].GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			} else {
				lawnMowers [i].SetActive (false);
				lawnMowerButtons [i].GetComponent<Image> ().color = new Color32 (120, 120, 120, 255);
			}
		}
		setLawnMowerButtons ();


		// Both panels are found by child position, so reordering the level-complete panel's
		// hierarchy changes what they point to.
		textPanel = LevelCompletePanel.transform.GetChild (0).GetChild (3).gameObject;
		adsPanel = LevelCompletePanel.transform.GetChild (0).GetChild (4).gameObject;
	}

	public void setControls ()
	{
		// Only enables the chosen set and never hides the other one; any value besides 0 or 1
		// enables nothing.
		if (PlayerPrefs.GetInt ("Control", 1) == 1) {
			controlOne [0].SetActive (true);
			controlOne [1].SetActive (true);
		} else if (PlayerPrefs.GetInt ("Control", 1) == 0) {
			controlZero [0].SetActive (true);
		}
	}

	public void allowGrass ()
	{
		// The counts are snapshotted here, and cut objects being destroyed later does not shrink
		// them: with 200 grass and 150 cut, grassPercent is 75.
		grass = GameObject.FindGameObjectsWithTag ("Grass");
		flowers = GameObject.FindGameObjectsWithTag ("Flowers");
		print (flowers.Length);

	}

	public void addRewardedTime ()
	{
		allowAddRewardedTime = true;
		// Hands back 20% of the used time: a 60-second level at 60 elapsed drops to 48, leaving
		// 12; Update recomputes the slider from elapsedTime on the next frame.
		elapsedTime = 0.8f * elapsedTime;
		timeSlider.value = timeSlider.maxValue * 0.2f;
		gameoverPanel.SetActive (false);
		LevelCompletePanel.SetActive (false);

		Controls (true);
		foreach (GameObject g in toSetFalse) {
			g.SetActive (true);
		}

		blur.enabled = false;


		// Restarts the per-frame block in Update that game over had stopped.
		allow = true;
	}
	// Update is called once per frame
	void Update ()
	{
		// Polls every trigger each frame until one has set allowCalculation.
		if (!startFound) {
			foreach (GameObject t in triggers) {
				if (t.GetComponent<LevelTrigger> ().allowCalculation) {
					allow = true;
					startFound = true;
				}
			}
		}

		if (allow) {
			
			elapsedTime += Time.deltaTime;
			timeSlider.maxValue = levelTimes [PlayerPrefs.GetInt ("currentLevel", 1) - 1];
			// The slider shows remaining time; it clamps at its minimum, so the checks against 0
			// below depend on that minimum being 0.
			timeSlider.value = levelTimes [PlayerPrefs.GetInt ("currentLevel", 1) - 1] - elapsedTime;
			grassPercent = ((float)PlayerPrefs.GetInt ("grassCutted", 0) / grass.Length) * 100;
			// Truncation means 99.6% shows as 99, so the perfect branch needs every collected
			// piece of grass cut.
			int x = (int)grassPercent;

			flowerPercent = ((float)PlayerPrefs.GetInt ("flowersCutted", 0) / flowers.Length) * 100;
			gameText.text = x.ToString () + "%";
			// At 100 the level completes; below 70 the text stays red; on the first frame from 70
			// to 99 it turns green, the message shows and a time-out becomes a completion.
			if (x == 100) {
				isPerfect = true;
				gameText.color = new Color32 (182, 0, 0, 255);
				levelComplete ();


			} else if (x < 70) {
				gameText.color = new Color32 (182, 0, 0, 255);

			} else if (!found) {
				gameText.color = new Color32 (17, 72, 45, 255);
				postMessagePanelTrue ();
				found = true;
				allowLevelComplete = true;

			}



			// Game over happens only if 70% was never reached before the time ran out.
			if (!allowLevelComplete && timeSlider.value == 0) {

				gameoverPanel.SetActive (true);

				Controls (false);
				foreach (GameObject g in toSetFalse) {
					g.SetActive (false);
				}
				blur.enabled = true;
				startVideoSlider = true;

       
				allow = false;
			}
			if (timeSlider.value == 0 && allowLevelComplete) {
				levelComplete ();
			}

           

		}
		// Both sliders drop by scaled seconds, so the countdown stands still while timeScale is 0;
		// when either reaches 0 an interstitial shows and the ad offer gives way to the text
		// panel.
		if (startVideoSlider) {
			adSlider.value -= Time.deltaTime;
			adsPanelSlider.value -= Time.deltaTime;

			if (adSlider.value <= 0 || adsPanelSlider.value <= 0) {

				ads.ShowInterstitial ();
				adPanel.SetActive (false);
				adsPanel.SetActive (false);
				textPanel.SetActive (true);
					
				startVideoSlider = false;
					
			}

		}

	}

	void initialMessagePanelFalse ()
	{

		initialMessagePanel.SetActive (false);


	}

	void postMessagePanelTrue ()
	{
		postMessagePanel.SetActive (true);
		skipButton.SetActive (true);
		// Invoke calls by method name, so renaming postMessagePanelFalse silently stops the panel
		// from hiding.
		Invoke ("postMessagePanelFalse", 5f);
	}

	void postMessagePanelFalse ()
	{
		postMessagePanel.SetActive (false);
	}

	public void levelComplete ()
	{
		skipButton.SetActive (false);

		Controls (false);
		foreach (GameObject g in toSetFalse) {
			g.SetActive (false);
		}
		blur.enabled = true;
		startVideoSlider = true;
        
		allow = false;
		grassPercentage.text = (int)grassPercent + "%";
		flowersPercentage.text = (int)flowerPercent + "%";

		// LevelsUnlocked is compared with the value read in Start: with 2 stored and currentLevel
		// 3, 3 is written.
		if (PlayerPrefs.GetInt ("currentLevel", 0) >= levelsUnlocked) {
			PlayerPrefs.SetInt ("LevelsUnlocked", PlayerPrefs.GetInt ("currentLevel", 0));
		}
		LevelCompletePanel.SetActive (true);
		blur.enabled = true;
		gameText.color = new Color32 (182, 0, 0, 255);

		// Payout is level times 5, doubled when perfect, then cut by the flower percentage and
		// truncated: level 4 gives 20, perfect makes 40, and 25% flowers leaves 30.
		moneyToAdd = PlayerPrefs.GetInt ("currentLevel", 0) * 5;
		if (isPerfect) {
			moneyToAdd = moneyToAdd * 2;
			// A perfect run skips the rewarded-video offer and shows an interstitial a second
			// later; otherwise the offer panel shows.
			adsPanel.SetActive (false);
			textPanel.SetActive (true);
			Invoke ("showAdLate", 1f);
		} else {
			adsPanel.SetActive (true);
			textPanel.SetActive (false);
		}
		moneyToAdd = (int)(moneyToAdd - moneyToAdd * (flowerPercent / 100));
		moneyEarned.text = (moneyToAdd).ToString () + "$";
		// The new total is the stored cash plus the payout, written back to the cash preference.
		moneyToAdd = moneyToAdd + PlayerPrefs.GetInt ("cash", 0);
		PlayerPrefs.SetInt ("cash", moneyToAdd);
		cashText.text = moneyToAdd.ToString () + "$";
		Controls (false);
	}

	void showAdLate ()
	{
		ads.ShowInterstitial ();
	}


	public void OnWatchVideoBtn ()
	{
		// Stops the countdown so Update does not fire an interstitial while the rewarded video is
		// requested.
		startVideoSlider = false;
		ads.unityRewardedVideo ();
	}

	public void noVideoAvailable ()
	{
		ads.ShowInterstitial ();
		adtext.text = "NO VIDEO AVAILABLE THIS TIME";
		// Hides the adPanel child at position 2 along with the slider, leaving only the message.
		adPanel.transform.GetChild (2).gameObject.SetActive (false);
		textPanel.SetActive (true);
		adsPanel.SetActive (false);
		adSlider.gameObject.SetActive (false);

	}

	public void Controls (bool show)
	{

		// The same selection as setControls, but it both shows and hides.
		if (PlayerPrefs.GetInt ("Control", 1) == 1) {
			controlOne [0].SetActive (show);
			controlOne [1].SetActive (show);
		} else if (PlayerPrefs.GetInt ("Control", 1) == 0) {
			controlZero [0].SetActive (show);
		}
	}

	public void Retry ()
	{
		loadingScreen.SetActive (true);

		Application.LoadLevelAsync (0);
		// MainMenuScript.Start reads this flag to skip the menu and go straight into play.
		PlayerPrefs.SetInt ("retry",1);
			 
	}

	public void MainMenu ()
	{
		// pause and openShop may have set timeScale to 0; Retry does not restore it, and Start
		// does that instead.
		Time.timeScale = 1;
		loadingScreen.SetActive (true);
		Application.LoadLevelAsync (0);
	}

	List<GameObject> list;
	int flower;

	public void pause ()
	{
		// Records only the objects active right now, so resume brings back exactly those.
		list = new List<GameObject> ();
		pausePanel.SetActive (true);

		foreach (GameObject g in toSetFalse) {
			if (g.activeSelf) {
				list.Add (g);
				g.SetActive (false);
			}
		}
		blur.enabled = true;
		Controls (false);
		// Time is stopped after a delay so the pause panel can finish appearing; resume cancels that
		// delay and restores timeScale 1.
		Invoke ("timeZero", 0.5f);
		Invoke ("showAdLate", 0.5f);

	}

	void timeZero ()
	{
		Time.timeScale = 0f;
	}

	public void startFlowerWarning ()
	{

		flowerWarningPanel.SetActive (true);
		// Each flower hit schedules its own hide, so an earlier hit can hide the warning less than
		// 3 seconds after a later one.
		Invoke ("disableFlower", 3f);

	}

	public void disableFlower ()
	{

		flowerWarningPanel.SetActive (false);
	}

	public void resume ()
	{
		pausePanel.SetActive (false);
		foreach (GameObject g in list) {
			g.SetActive (true);
		}
		blur.enabled = false;
		Controls (true);
		// Cancels a pending timeZero when resuming within half a second, which would otherwise
		// freeze time after the panel closes.
		CancelInvoke ("timeZero");
		Time.timeScale = 1f;
	}

	public void openShop ()
	{
		shopPanel.SetActive (true);
		// Shares the list with pause, so shopPanelBack restores what this call hid.
		list = new List<GameObject> ();

		foreach (GameObject g in toSetFalse) {
			if (g.activeSelf) {
				list.Add (g);
				g.SetActive (false);
			}
		}
		blur.enabled = true;
		Controls (false);
		Invoke ("timeZero", 0.5f);
	}

	public void shopPanelBack ()
	{      
		shopPanel.SetActive (false);

		foreach (GameObject g in list) {

			g.SetActive (true);
		}
		blur.enabled = false;
		Controls (true);
		CancelInvoke ("timeZero");
		Time.timeScale = 1;

	}

	void setLawnMowerButtons ()
	{
		// A mower button is usable if that mower is owned (stored as 10) or cash covers its price
		// of 100 times its index, and is turned off otherwise; owned mowers hide their price text.
		if (PlayerPrefs.GetInt ("LawnMower1", 0) == 10 || PlayerPrefs.GetInt ("cash", 0) >= 100) {
			lawnMowerButtons [1].GetComponent<Button> ().interactable = true;

			if (PlayerPrefs.GetInt ("LawnMower1", 0) == 10) {
				lawnMowerButtons [1].GetComponentInChildren<Text> ().enabled = false;
			}
		} else {
			lawnMowerButtons [1].GetComponent<Button> ().interactable = false;
		}
		if (PlayerPrefs.GetInt ("LawnMower2", 0) == 10 || PlayerPrefs.GetInt ("cash", 0) >= 200) {
			lawnMowerButtons [2].GetComponent<Button> ().interactable = true;

			if (PlayerPrefs.GetInt ("LawnMower2", 0) == 10) {
				lawnMowerButtons [2].GetComponentInChildren<Text> ().enabled = false;
			}
		} else {
			lawnMowerButtons [2].GetComponent<Button> ().interactable = false;
		}
		if (PlayerPrefs.GetInt ("LawnMower3", 0) == 10 || PlayerPrefs.GetInt ("cash", 0) >= 300) {
			lawnMowerButtons [3].GetComponent<Button> ().interactable = true;

			if (PlayerPrefs.GetInt ("LawnMower3", 0) == 10) {
				lawnMowerButtons [3].GetComponentInChildren<Text> ().enabled = false;
			}
		} else {
			lawnMowerButtons [3].GetComponent<Button> ().interactable = false;
		}
		if (PlayerPrefs.GetInt ("LawnMower4", 0) == 10 || PlayerPrefs.GetInt ("cash", 0) >= 400) {
			lawnMowerButtons [4].GetComponent<Button> ().interactable = true;

			if (PlayerPrefs.GetInt ("LawnMower4", 0) == 10) {
				lawnMowerButtons [4].GetComponentInChildren<Text> ().enabled = false;
			}
		} else {
			lawnMowerButtons [4].GetComponent<Button> ().interactable = false;
		}
			
	}

	public void selectLawnMower (int index)
	{
		// Marks an unowned mower as owned (10) and deducts its price; cash is not checked here, so
		// only the button's interactable state guards it. Mower 0 costs nothing.
		if (index == 1 && PlayerPrefs.GetInt ("LawnMower1", 0) != 10) {
			PlayerPrefs.SetInt ("LawnMower1", 10);
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash", 0) - 100);

		}
		if (index == 2 && PlayerPrefs.GetInt ("LawnMower2", 0) != 10) {
			PlayerPrefs.SetInt ("LawnMower2", 10);
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash", 0) - 200);
		}
		if (index == 3 && PlayerPrefs.GetInt ("LawnMower3", 0) != 10) {
			PlayerPrefs.SetInt ("LawnMower3", 10);
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash", 0) - 300);
		}
		if (index == 4 && PlayerPrefs.GetInt ("LawnMower4", 0) != 10) {
			PlayerPrefs.SetInt ("LawnMower4", 10);
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash", 0) - 400);
		}
		// Refreshes affordability against the new cash: with 250 cash, buying mower 2 leaves 50
		// and turns off the buttons for mowers 1, 3 and 4 unless they are owned.
		setLawnMowerButtons ();


		for (int i=0; i<lawnMowers.Length; i++) {
			if (i == index) {
				lawnMowers [i].SetActive (true);
				lawnMowerButtons [i].GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);

				// Saves the choice that Start restores on the next load.
				PlayerPrefs.SetInt ("CurrentLawnMower", index);
			} else {
				lawnMowers [i].SetActive (false);
				lawnMowerButtons [i].GetComponent<Image> ().color = new Color32 (120, 120, 120, 255);
			}
		}

		cashText.text = PlayerPrefs.GetInt ("cash", 0).ToString () + "$";
	}

	public void steeringWheelAngle ()
	{
		// Stores the slider value truncated to an int under "wheelAngle".
		PlayerPrefs.SetInt ("wheelAngle", (int)wheelSlider.value);
	}

}
