/*
 * Drives the main menu. On Start it either goes straight into play when GameManager.Retry has set
 * the "retry" flag, clearing it afterwards, or shows the menu camera with gameplay objects hidden
 * and the controls off. play swaps to the game camera, enables the gameplay objects, deactivates
 * this menu object and shows the controls. The left arrow pulses through dilate and shrink, which
 * schedule each other every 0.7 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{

	public GameObject optionsPanel;
	public GameObject loadingPanel, joystick, mainMenuCamera, gameCamera;
	public GameObject playButton, optionsButton;
	public GameObject gamesPanel;
	public GameManager manager;
	public GameObject[] objectsToDisable;
	public Button left, right;
	public options opt;
	public adds ads;

	// Use this for initialization
	void Start ()
	{
		opt.Start ();
		if (PlayerPrefs.GetInt ("retry", 0) == 1) {

			play (); 
			PlayerPrefs.SetInt ("retry", 0);
		} else {
			disableObjects ();
			manager.Controls (false);
		}
		// The panel's resting position, which panelIn slides back to.
		startPos = gamesPanel.transform.position;
		dilate ();
	}

	void dilate ()
	{

		iTween.ScaleTo (left.gameObject, new Vector3 (0.7f, 0.7f, 1), 0.7f);
		Invoke ("shrink", 0.7f);
	}

	void shrink ()
	{
		iTween.ScaleTo (left.gameObject, Vector3.one, 0.7f);
		Invoke ("dilate", 0.7f);
	}

	void showAd ()
	{
		ads.ShowInterstitial ();
	}

	void enableObjects ()
	{
		mainMenuCamera.SetActive (false);
		gameCamera.SetActive (true);

		foreach (GameObject g in objectsToDisable) {
			g.SetActive (true);
		}
		// Deactivates the menu object itself once gameplay objects are on.
		gameObject.SetActive (false);
	}

	public void disableObjects ()
	{
		mainMenuCamera.SetActive (true);
		gameCamera.SetActive (false);
		foreach (GameObject g in objectsToDisable) {

			g.SetActive (false);
		}
	}

	public void play ()
	{
		enableObjects ();
		manager.Controls (true);
	}

	public void options ()
	{
		optionsPanel.SetActive (true);
	}

	public void optionsBack ()
	{
		optionsPanel.SetActive (false);
	}

	public void panelOut ()
	{

		iTween.ScaleTo (left.gameObject, Vector3.one, 0.01f);
		// Cancels every pending Invoke on this script, which ends the dilate and shrink loop;
		// panelIn does not restart it.
		CancelInvoke ();
		// Slides the games panel 430 units left of its resting position over one second.
		iTween.MoveTo (gamesPanel, new Vector3 (startPos.x - 430f, startPos.y, startPos.z), 1f);
		left.gameObject.SetActive (false);
		right.gameObject.SetActive (true);
	}

	public void panelIn ()
	{
		iTween.MoveTo (gamesPanel, startPos, 1f);
		left.gameObject.SetActive (true);
		right.gameObject.SetActive (false);

	}

	public void OpenUrl (string url)
	{
		Application.OpenURL (url);
	}

	public void exit ()
	{

		Application.Quit ();
	}

	Vector3 startPos;
}
