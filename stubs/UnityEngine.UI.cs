// Stand-in for Unity's UI (UnityEngine.UI) and the event system types that src/ uses: plain
// components holding their state; nothing is drawn. Clicks come from the host (Host.Use).
using System;

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		/// <summary>Host part: the handlers that the scene names for this control, in order.</summary>
		public Action listeners;
	}

	public class Button : Selectable
	{
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	/// <summary>value stays within minValue .. maxValue, and is clamped again when they change.</summary>
	public class Slider : Selectable
	{
		float min, max = 1, current;

		public float minValue { get { return min; } set { min = value; this.value = current; } }

		public float maxValue { get { return max; } set { max = value; this.value = current; } }

		public float value { get { return current; } set { current = Math.Clamp (value, min, max); } }
	}

	public class Text : MonoBehaviour
	{
		public string text;
		public Color32 color = new Color32 (0, 0, 0, 255);

		/// <summary>Sets the alpha at once.</summary>
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			color.a = (byte)(alpha * 255);
		}
	}

	public class Image : MonoBehaviour
	{
		public Color32 color = new Color32 (255, 255, 255, 255);
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick (PointerEventData eventData);
	}

	public class PointerEventData
	{
	}
}
