// Stand-in for the engine's immediate-mode GUI (UnityEngine.GUILayout): nothing is drawn and no
// button is ever pressed.
namespace UnityEngine
{
	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static bool Button(string text) => false;
	}
}
