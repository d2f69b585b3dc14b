/*
 * Draws a timeout panel with a restart button that reloads the current level and an exit button
 * that loads the mainMenu scene.
 */
using UnityEngine;

public class timeoutScreen : MonoBehaviour {

	public GUIStyle bgbox;
	public GUIStyle resbutton;
	public GUIStyle exitbutton;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnGUI(){
		
		
		// Layout uses a 480 by 320 space scaled to the screen; at 960 by 640 every rect doubles in
		// size.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, 
		                            new Vector3 (Screen.width / 480.0f, Screen.height / 320.0f, 1.0f));
		
		
		
		GUI.Box (new Rect (120, 100, 256, 128),"", bgbox);
		
		if(GUI.Button(new Rect(180, 155, 32, 32), "", resbutton))
        {
            Application.LoadLevel(Application.loadedLevel);

        }
		if(GUI.Button(new Rect(275, 155, 32, 32), "", exitbutton))
                            {
						Application.LoadLevel("mainMenu");
						
						}
	}

}
