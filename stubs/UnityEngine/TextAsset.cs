// Stand-in for the engine's UnityEngine.TextAsset: a text file shipped with the game.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		string content;
		public TextAsset(string text) { content = text; }
		public string text => content;
		public override string ToString() => content;
	}
}
