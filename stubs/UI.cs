// Stand-in for Unity's UnityEngine.UI: an image and a text that only hold what they show.
// It does only what the game's scripts in src/ need.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
