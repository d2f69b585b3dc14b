/*
 * Loads the saved control scheme, wheel angle and volumes into UI widgets on Start, and saves them
 * to PlayerPrefs when the UI callbacks fire. The background slider also sets the volume of
 * backSound's AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class options : MonoBehaviour {
	public Toggle controlZero;
	public Toggle controlOne;
	public Slider wheelSlider;
	
	public Slider backgroundSoundSlider;
	public Slider FxSlider;
	public 	GameObject backSound;
	public void Start()
	{
		// A stored Control value other than 0 or 1 matches neither branch, so both toggles keep
		// their scene state.
		if(PlayerPrefs.GetInt("Control",1)==1)
		{
			controlOne.isOn=true;
			controlZero.isOn=false;
		}
		else if(PlayerPrefs.GetInt("Control",1)==0)
		{
			controlOne.isOn=false;
			controlZero.isOn=true;
		}
		wheelSlider.value=PlayerPrefs.GetInt("wheelAngle",285);	
		
		backgroundSoundSlider.value=PlayerPrefs.GetFloat("Background",1);	
		
		FxSlider.value=PlayerPrefs.GetFloat("FxValue",1);	
		
		backSound.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("Background",1);
	}
	
	public void OnToggleChange()
	{
		// Only controlOne is checked, so whenever it is off, 0 is saved.
		if(controlOne.isOn)
		{
			PlayerPrefs.SetInt("Control",1);
		}
		else
		{
			PlayerPrefs.SetInt("Control",0);
		}
		
	}
	
	public void OnSliderValueChanged()
	{	
		// Both volumes are saved on every change, whichever slider moved.
		PlayerPrefs.SetFloat("Background",backgroundSoundSlider.value);
		PlayerPrefs.SetFloat("FxValue",FxSlider.value);
		backSound.GetComponent<AudioSource>().volume=backgroundSoundSlider.value;
	}
}
