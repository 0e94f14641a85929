// Stand-in for Unity's UI (namespace UnityEngine.UI): the controls that the game's scripts use, kept
// as state that can be read; nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public struct ColorBlock
	{
		public Color normalColor;
		public Color disabledColor;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors;
	}

	public class Button : Selectable { }

	public class Toggle : Selectable { }

	public class Slider : Selectable
	{
		private float current;

		/// <summary>Kept between 0 and 1, the default range of a Unity slider.</summary>
		public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition = 1f;
	}
}
