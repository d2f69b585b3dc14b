/*
 * Reads the loaded scene's name in Awake, then in Start picks the countdown length for timeLeft
 * from that name. Unity runs Awake before Start on the same object, so levelname is already set
 * when Start compares it.
 */
using UnityEngine;
using UnityEngine.UI;

public class finishCollision : MonoBehaviour {
	bool setTimer;
	float timer;
	public float timerDelay;
	public float timeLeft;
	int min;
	int sec;
	bool outOfTime;
	public int coins;
	string levelname;
	bool runTimer = true;

	void Awake () {
		levelname = Application.loadedLevelName;
	}

	// Use this for initialization
	void Start () {
		// A scene whose name matches none of these checks keeps the timeLeft set in the Inspector.
		if (levelname == "scene1") {
			timeLeft = 80.00f;
		}
		
		if (levelname == "scene2") {
			timeLeft = 155.00f;
		}
		
		// Every branch from scene3 through scene15 assigns the same 272 seconds.
		if (levelname == "scene3") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene4") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene5") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene6") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene7") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene8") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene9") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene10") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene11") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene12") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene13") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene14") {
			timeLeft = 272.00f;
		}
		
		if (levelname == "scene15") {
			timeLeft = 272.00f;
		}

	}
}
