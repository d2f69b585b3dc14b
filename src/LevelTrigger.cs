/*
 * Starts a level from the level-select screen. startlevel shows the loading view, finds the active
 * cutter, enables its blade rotators, places the player at the first active spawn location and
 * turns on the matching grass group, saving that position as "currentLevel". Two seconds later
 * StartLevel hands the controls back and sets allowCalculation, which GameManager.Update polls to
 * start the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTrigger : MonoBehaviour
{
	public Transform player;
	public GameObject startLevelButton;
	public GameObject levelLoading;
	public GameObject timer;
	public GameObject progressText;
	public GameObject initialtext;
	public GameObject steeringWheel;

	public GameObject[] spawnlocations;
	public GameObject[] Grass;
	public float distance;
	GameObject[] cutters;
	GameObject spawnLocation;

	GameObject grassCutter;
	/// <summary>
	/// Read by GameManager.Update; once true, timing and scoring begin.
	/// </summary>
	public bool allowCalculation;

	GameObject objectsToDisable;
	GameManager gameManager;
	int index;
	// Use this for initialization
	void Start ()
	{
		timer.SetActive (false);
		progressText.SetActive (false);
		allowCalculation = false;
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		objectsToDisable = GameObject.FindGameObjectWithTag ("Disable");
	}

	public void startlevel ()
	{
		levelLoading.SetActive (true);
		objectsToDisable.SetActive (false);

		//find current selected grasscutter
		cutters = GameObject.FindGameObjectsWithTag ("Cutter");
		// The last active cutter found wins, and at least one must be active or grassCutter stays
		// null.
		for (int i = 0; i < cutters.Length; i++) {
			if (cutters [i].activeSelf) {
				grassCutter = cutters [i];
			}
		}
		int bladeCount = grassCutter.GetComponentsInChildren<BladeRotator> ().Length;
		//enable blade rotater
		for (int j = 0; j < bladeCount; j++) {
			grassCutter.GetComponentsInChildren<BladeRotator> () [j].enabled = true;
		}
		//this part sets up the lawmnower at the startlocation which is empty gameobject
		gameManager.Controls (false);
		index = 0;
		// index ends as the 1-based position of the first active spawn: if the third is the first
		// active one, index is 3 and Grass[2] is enabled.
		foreach (GameObject location in spawnlocations) {
			index++;

			if (location.activeSelf) {
				spawnLocation = location;
				break;
			}
		}


		//this sets the grass parent object dependent on the level
		Grass [index - 1].SetActive (true);
		player.position = spawnLocation.transform.position;
		player.rotation = spawnLocation.transform.rotation;

		// Invoke calls by name and runs in scaled time.
		Invoke ("StartLevel", 2f);
		PlayerPrefs.SetInt ("currentLevel", index);
		Debug.Log ("CurrentLevel: " + PlayerPrefs.GetInt ("currentLevel"));
	}

	void StartLevel ()
	{
		levelLoading.SetActive (false);
		gameManager.Controls (true);
		startLevelButton.SetActive (false);

		allowCalculation = true;
		timer.SetActive (true);
		progressText.SetActive (true);
		initialtext.SetActive (true);
		Invoke ("initialMessagePanelFalse", 3.5f);
	}

	void initialMessagePanelFalse ()
	{

		initialtext.SetActive (false);


	}


}
