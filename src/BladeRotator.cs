using UnityEngine;

public class BladeRotator : MonoBehaviour {
	
	public int speed;
  
    // Update is called once per frame
    void Update () {

        // Speed is degrees per second about local up; 90 is a quarter turn.
        transform.Rotate(Vector3.up * Time.deltaTime * speed);
    }
}
