// Stand-in for the Unity engine (the host program): the UnityEngine.UI widgets the scripts use keep their state; nothing draws.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
		public Sprite overrideSprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
