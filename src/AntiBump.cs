using UnityEngine.Advertisements;
using UnityEngine;

public class AntiBump : MonoBehaviour
{
	float height;
	float width;
	Transform trans; 
	bool allow;

	void Start()
	{
		// Waits one second so the object settles before its local x and z are captured.
		Invoke ("Allow", 1);
	}

	void Allow()
	{
		allow = true;
		height = transform.localPosition.z;
		width = transform.localPosition.x;
	}

	void LateUpdate()
	{
		// keep the local x and z fixed, let y follow
		if (allow == true) 
		{
			transform.localPosition = new Vector3 (width, transform.localPosition.y, height);
		}
	}
}
