// Plain stand-in for Unity's UI (no rendering): what the game's scripts set on the screen.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
	}

	public class Text : Behaviour
	{
		public string text { get; set; }
	}
}
