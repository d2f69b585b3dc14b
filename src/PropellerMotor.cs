/*
 * Spins this object about its local up axis, speed degrees per second.
 */
using UnityEngine;

public class PropellerMotor : MonoBehaviour {
	public float speed = 10;

	void Update () {
		transform.Rotate(Vector3.up*speed*Time.deltaTime);
	}
}
