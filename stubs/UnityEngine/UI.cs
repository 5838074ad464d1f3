// Stand-in of the Unity engine's UI module (not Unity itself): the components the scripts use.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition;
	}
}
