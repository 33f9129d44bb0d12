// A plain stand-in for the Unity engine's UI, written from the calls in src/: what a Text,
// Image or Button holds; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1f;

		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp (value, 0f, 1f); } }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Canvas : Behaviour { }

	public class ScrollRect : Behaviour { }
}
