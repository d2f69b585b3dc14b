/*
 * Loads a scene by name after turning off the pause menu found among children in Awake, or opens a
 * URL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour {
    PauseMenu m_PauseMenu;


	// Use this for initialization
	void Awake () {

        m_PauseMenu = GetComponentInChildren<PauseMenu>();
	
	}
	
	
	public void SceneLoad(string sceneName)
    {
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
