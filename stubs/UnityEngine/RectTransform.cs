// Stand-in for the engine's UI placement types (UnityEngine.RectTransform, Canvas): data only.
namespace UnityEngine
{
	public class RectTransform : Transform { }

	public class Canvas : Behaviour
	{
		public int sortingOrder;
		public bool overrideSorting;
		public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
	}
}
