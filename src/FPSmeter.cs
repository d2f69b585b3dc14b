/*
 * Counts frames and, once more than updateInterval seconds of real time have passed, stores the
 * average frame rate in the static fps field.
 */
using UnityEngine;

public class FPSmeter : MonoBehaviour {
	private float lastInterval; 
	private int	  frames;
	public static float fps;
	public float updateInterval = 0.5f; 
	void Start () { 
		lastInterval = Time.realtimeSinceStartup; 
		frames = 0; }
	
	void Update () { 
		++frames; 
		float timeNow = Time.realtimeSinceStartup; 
		if (timeNow > lastInterval + updateInterval) { 
			// Average over the elapsed window; for example, 30 frames in 0.6 s gives 50.
			fps = frames / (timeNow - lastInterval); 
			frames = 0; 
			lastInterval = timeNow; 
		} 
	} 
}
