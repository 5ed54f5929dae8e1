// Stand-in for the engine's UnityEngine.TextAsset: a text file shipped with the game.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string content;
		public TextAsset() { content = ""; }
		public TextAsset(string text) { content = text; }
		public string text => content;
		public byte[] bytes => Encoding.UTF8.GetBytes(content);
		public override string ToString() => content;
	}
}
