/*
 * Holds one static layer number, 31, readable anywhere.
 */
using UnityEngine;

public class GrassRenderingReservedLayer {
	public static int layer_num = 31;
}
