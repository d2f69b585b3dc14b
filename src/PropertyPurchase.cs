/*
 * Sells properties while the player's collider stays inside one. OnTriggerStay matches the other
 * object's name against three properties, shows the buy button with the price, enables it only
 * when stored cash covers that price, and remembers the name in currentProperty.
 * OnPurchaseButtonClicked marks that property owned by storing 10 under its name and deducts the
 * price, after which its button no longer appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropertyPurchase : MonoBehaviour
{
    public Button buyButton;

	public Text cashText;

	string currentProperty;
    // Use this for initialization
    void Start()
    {
      
    }

    void OnTriggerStay(Collider col)
    {
        // This runs on every physics step while inside, so the button's interactable state follows
        // cash changes; owned properties are skipped.
        if (col.gameObject.name == "Castle" && PlayerPrefs.GetInt("Castle", 0) != 10)
        {
			currentProperty = "Castle";
			buyButton.GetComponentInChildren<Text> ().text = "BUY"+System.Environment.NewLine+"$6000";
			buyButton.gameObject.SetActive (true);
			if (PlayerPrefs.GetInt ("cash", 0) < 6000) {
				buyButton.interactable = false;
			} else {
				buyButton.interactable = true;
			}
        }

		if (col.gameObject.name == "House1" && PlayerPrefs.GetInt("House1", 0) != 10)
        {
			currentProperty = "House1";
			buyButton.GetComponentInChildren<Text> ().text = "BUY"+System.Environment.NewLine+"$250";
			buyButton.gameObject.SetActive (true);
			if (PlayerPrefs.GetInt ("cash", 0) < 250) {
				buyButton.interactable = false;
			} else {
				buyButton.interactable = true;
			}
        }
		if (col.gameObject.name == "Skyscraper" && PlayerPrefs.GetInt("Skyscraper", 0) != 10)
		{
			currentProperty = "Skyscraper";
			buyButton.GetComponentInChildren<Text> ().text = "BUY"+System.Environment.NewLine+"$600";
			buyButton.gameObject.SetActive (true);
			if (PlayerPrefs.GetInt ("cash", 0) < 600) {
				buyButton.interactable = false;
			} else {
				buyButton.interactable = true;
			}
		}
    }

    /// <summary>
    /// Leaving any trigger hides the button, and currentProperty keeps its last value.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        buyButton.gameObject.SetActive(false);
    }

	public void OnPurchaseButtonClicked(){
		// Ownership is checked again, so a second click does not charge twice: with 700 cash,
		// buying the Skyscraper leaves 100.
		if (currentProperty == "Castle" && PlayerPrefs.GetInt ("Castle", 0) != 10) {
			PlayerPrefs.SetInt ("Castle", 10);
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash", 0)-6000);
			cashText.text = PlayerPrefs.GetInt ("cash", 0).ToString () + "$";
			buyButton.gameObject.SetActive (false);
		}
		if (currentProperty == "House1" && PlayerPrefs.GetInt ("House1", 0) != 10) {
			PlayerPrefs.SetInt ("House1", 10);
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash", 0)-250);
			cashText.text = PlayerPrefs.GetInt ("cash", 0).ToString () + "$";
			buyButton.gameObject.SetActive (false);
		}
		if (currentProperty == "Skyscraper" && PlayerPrefs.GetInt ("Skyscraper", 0) != 10) {
			PlayerPrefs.SetInt ("Skyscraper", 10);
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash", 0)-600);
			cashText.text = PlayerPrefs.GetInt ("cash", 0).ToString () + "$";
			buyButton.gameObject.SetActive (false);
		}
	}
}
