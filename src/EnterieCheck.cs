/*
 * While something stays in this trigger, shows a start button and activates only the spawn
 * location picked by the flag array; leaving the trigger hides the button again.
 */
using UnityEngine;

public class EnterieCheck : MonoBehaviour {

    public GameObject startLevelButton;
	public bool[]spawnLocationsBool;
	public GameObject[]spawnLocations; 
  

    void OnTriggerStay(Collider col) {

        startLevelButton.SetActive(true);

        for (int i = 0; i < spawnLocations.Length; i++)
        {

            if (i == returnSpawnIndex())
            {
                spawnLocations[i].SetActive(true);

            }
            else
            {
                spawnLocations[i].SetActive(false);
            }
        }
    }
    
    void OnTriggerExit(Collider col)
    {
        startLevelButton.SetActive(false);
       
    }

	/// <summary>
	/// Returns the index of the last true flag, or 0 if none is set; for flags {false, true, true}
	/// it returns 2.
	/// </summary>
	public int returnSpawnIndex () {

		int result = 0;
		for (int i = 0; i < spawnLocationsBool.Length; i++) {

			if(spawnLocationsBool[i])
			{
				result = i;
			}

		}

		return result;
	}
}
