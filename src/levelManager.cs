/*
 * Shows or hides each barricade by comparing its index with the saved count of unlocked levels.
 */
using UnityEngine;

public class levelManager : MonoBehaviour {
	public GameObject[] barricades;
	int count;
	// Use this for initialization
	void Awake () {
		count = PlayerPrefs.GetInt ("LevelsUnlocked", 0);
		
		for(int i=0;i<barricades.Length;i++)
		{
			// Indexes up to count are hidden, so a count of 2 hides barricades 0, 1 and 2.
			if(i<=count)
			{
				barricades[i].SetActive(false);
			}
			else
			{
				barricades[i].SetActive(true);
			}
		}

	}
}
