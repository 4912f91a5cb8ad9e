// Stand-in for the Unity engine's UI: the two widgets the game sets.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
