// Stand-in for the Unity engine's UI (UnityEngine.UI): only the members that the game's scripts,
// the example and the tests call. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color;

		public Transform rectTransform {
			get { return transform; }
		}
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
