/*
 * Holds settings for a prefab, a count and three random rotation values.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TerrainRand : MonoBehaviour {
	public GameObject prefab;
	public int count = 1000;
	public float randomRotationX = 0.0f;
	public float randomRotationY = 0.0f;
	public float randomRotationZ = 0.0f;
}
