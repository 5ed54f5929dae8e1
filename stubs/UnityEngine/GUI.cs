// Stand-in for the engine's immediate-mode GUI (UnityEngine.GUI, GUILayout): nothing is drawn and no
// button is ever pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text) => false;
		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static bool Button(string text) => false;
		public static void Label(string text) { }
	}
}
