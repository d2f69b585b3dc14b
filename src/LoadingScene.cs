/*
 * Rotates hints in a text label: each hint shows for a while, fades out over one second, then the
 * next fades in, cycling through indexes 0, 1, 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour {

    public string[] texts;
    public Text text;
    int count;
    
    void Start()
    {
        text.text = texts[0];
        Invoke("fadeText", 5);
        print(count);
        // Only the scene named LoadScene also starts loading build index 1 in the background.
        if(Application.loadedLevelName == "LoadScene")
        {
            Application.LoadLevelAsync(1);
            
        }
    }

    void OnEnable()
    {
        if (Application.loadedLevelName != "LoadScene")
        {
            // Range with int bounds excludes 3, so this picks one of the first three texts.
            text.text = texts[Random.Range(0, 3)];
            Invoke("fadeText", 5);
        }
    }

    void OnDisable()
    {
        // Stops the pending fade calls while the object is disabled.
        CancelInvoke();
    }

    void fadeText()
    {
        text.CrossFadeAlpha(0, 1.0f, false);
        Invoke("appearText", 1.0f);
    }

    void appearText()
    {
        if(count < 2)
        {
            count++;
        }
        else
        {
            count = 0;
        }
              
        text.text = texts[count]; 
        text.CrossFadeAlpha(1, 1.0f, false);
        Invoke("fadeText", 6);
        
    }

    
}
