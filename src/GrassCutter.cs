using UnityEngine;
using UnityEngine.UI;
public class GrassCutter : MonoBehaviour
{

	void Start ()
	{
		/*here the purpose of setting grasscutted and flowersCutted to 0 again is:
		in the case when player is playing game several times continously
		example: if a user started the first level and then pause the game, again plays and completes level
		then the difference will be shown in grasscutted and hence the percentage will act weird
		*/
		PlayerPrefs.SetInt ("grassCutted", 0);
		PlayerPrefs.SetInt ("flowersCutted", 0);



	}

	void OnTriggerEnter (Collider col)
	{

	

		if (col.CompareTag ("Grass")) {
			Destroy (col.gameObject);
			PlayerPrefs.SetInt ("grassCutted", PlayerPrefs.GetInt ("grassCutted", 0) + 1);


		} else if (col.gameObject.tag == "Flowers") {
			Destroy (col.gameObject);
			PlayerPrefs.SetInt ("flowersCutted", PlayerPrefs.GetInt ("flowersCutted", 0) + 1);
			// Each flower cut shows the warning panel, which hides itself after three seconds.
			GameObject.Find ("GameManager").GetComponent<GameManager> ().startFlowerWarning ();
		}
	}

}
