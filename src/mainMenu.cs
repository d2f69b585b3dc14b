/*
 * Draws the main menu on a 480 by 320 scaled layout: the saved coin score, buttons to open the
 * test drive or level selection scenes, and a sound button. The sound button toggles ses and plays
 * or stops this object's AudioSource.
 */
using UnityEngine;


public class mainMenu : MonoBehaviour {
	
	public GUIStyle cscore;
	public GUIStyle testdrive;
	public GUIStyle missions;
	public GUIStyle mSound;
	
	private int getCoin;
	public bool ses = true;
	
	// Use this for initialization
	void Start () {
		// The same coinScore key finishedScreen writes, read once here, so the label does not
		// change while the menu is open.
		getCoin= PlayerPrefs.GetInt ("coinScore");
		// Music starts only if ses is true; the toggle below is not saved, so a new menu instance
		// starts from ses's set value.
		if (ses) {
			GetComponent<AudioSource>().Play();	
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void OnGUI () {
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, 
		                           new Vector3( Screen.width / 480.0f, Screen.height / 320.0f, 1 ) );
		GUI.Label (new Rect(160,260,200,30),string.Empty+getCoin,cscore);
		if (GUI.Button(new Rect(258,170,148,48),string.Empty,testdrive)) {
			Application.LoadLevel("testdrive");		
		}
		if (GUI.Button(new Rect(258,110,148,48),string.Empty,missions)) {
			Application.LoadLevel("levelSelectMenu");	
		}
		if (GUI.Button(new Rect(380,260,48,48),string.Empty,mSound)) {
			if(ses){
				ses = false;
				GetComponent<AudioSource>().Stop();
			}else{
				ses=true;	
				GetComponent<AudioSource>().Play();
			}
		}
		
		
		
		
	}
}
