// Stand-in for Unity's UI package (UnityEngine.UI): the members that the game's scripts call.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		float fill = 1;

		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Clamp (value, 0f, 1f); }
		}

		public override string ToString () => $"Image {sprite?.name} alpha {color.a} fill {fill:0.###}";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public override string ToString () => "Button" + (interactable ? "" : " (not interactable)");
	}

	public class Text : Behaviour
	{
		public string text;
		public override string ToString () => $"Text \"{text}\"";
	}
}
