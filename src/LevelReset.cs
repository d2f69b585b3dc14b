/*
 * A click on this UI element reloads the first loaded scene by its path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class LevelReset : MonoBehaviour, IPointerClickHandler
{
	
	public void OnPointerClick (PointerEventData data){
		
		
		SceneManager.LoadScene(SceneManager.GetSceneAt (0).path);
	}
	
	void Update () {
	
	}
}
