// Stand-ins for three plug-ins: iTween (a tween is applied at once), the standard assets'
// BlurOptimized image effect (a renderer effect: nothing to draw here, enabled is all the game
// uses) and the standard assets' PauseMenu.
using UnityEngine;

public static class iTween
{
	public static void ScaleTo (GameObject target, Vector3 scale, float time)
	{
		target.transform.localScale = scale;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		target.transform.position = position;
	}
}

/// <summary>MenuOff closes the pause menu, so a paused game runs again.</summary>
public class PauseMenu : MonoBehaviour
{
	public void MenuOff ()
	{
		Time.timeScale = 1;
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : MonoBehaviour
	{
	}
}
