/*
 * Shows a finish panel with score and high score and buttons to the next level or main menu. Each
 * frame it derives the score from the coin count on carrr's finishCollision and saves it when it
 * beats the stored high score.
 */
using UnityEngine;


public class finishedScreen: MonoBehaviour {

	public GUIStyle bgbox;
	public GUIStyle nextbutton;
	public GUIStyle menubutton;
	public GUIStyle fbbutton;
	public GUIStyle score;
	
	public int tScore;
	public GameObject carrr;
	private finishCollision coin;
	public int pScore;
	
	public bool goster;
	void Awake(){
		
	}
	// Use this for initialization
	void Start () {
		// Start must run before Update, which reads coin.coins.
		coin = carrr.GetComponent ("finishCollision") as finishCollision;
		pScore = PlayerPrefs.GetInt ("coinScore");
		
	
		
	}
	
	// Update is called once per frame
	void Update () {
		// Each coin is worth 25 points; for example, 4 coins give 100.
		tScore = coin.coins * 25;
		if (tScore > pScore) {
			// pScore is not updated here, so the HighScore label keeps showing the value loaded in
			// Start.
			PlayerPrefs.SetInt("coinScore",tScore);
			PlayerPrefs.Save();	
		}
		
	}
	void OnGUI () {
		// Scales a fixed 480 by 320 layout to the screen, so the rectangles below are in those
		// units.
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, 
		                           new Vector3( Screen.width / 480.0f, Screen.height / 320.0f, 1 ) );  
		// The panel is drawn only while goster is true.
		if (goster) {
			GUI.Box (new Rect(115,60,250,200),string.Empty,bgbox);
			
			if (GUI.Button (new Rect(270,240,32,32),string.Empty, nextbutton)){
				// Loads the level whose build index follows the current one.
				Application.LoadLevel (Application.loadedLevel+1);
			}
			if (GUI.Button (new Rect(180,240,32,32),string.Empty, menubutton)){
				Application.LoadLevel ("mainMenu");
			}
			if (GUI.Button (new Rect(180,190,128,32),string.Empty, fbbutton)){
				
				
			}

			GUI.Label (new Rect(200,120,32,32), "Score : "+tScore,score);
			GUI.Label (new Rect(200,140,32,32), "HighScore : "+pScore,score);

			}
		}




}
