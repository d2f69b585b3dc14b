using UnityEngine;

public class wheelRotation : MonoBehaviour {
	
	public Transform[]wheels;
	private float speed;
	private float temp;
	private float temp2;
	private Vector3 lastPosition;
	// Use this for initialization
	void Start () {
		lastPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Units per second: 0.5 units in a 0.02 s frame gives 25, so temp is 100 degrees this frame.
		speed = Vector3.Distance(transform.position , lastPosition)/Time.deltaTime;
		lastPosition = transform.position;
		// Slower movement leaves the wheels still.
		if (speed > 0.1f)
		{
			temp=speed*4;
			temp2=speed*3;
			
			// wheels must hold at least four entries.
			wheels[0].Rotate(temp,0,0);
			wheels[1].Rotate(temp,0,0);
			
			wheels[2].Rotate(temp2,0,0);
			wheels[3].Rotate(temp2,0,0);
		}
	}
}
