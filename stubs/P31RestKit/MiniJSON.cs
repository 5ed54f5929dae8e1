// Stand-in for the MiniJSON class in Prime31's P31RestKit library (P31RestKit.MiniJSON.Json): hands on to
// System.Text.Json; objects decode to Dictionary<string, object>, arrays to List<object>.
namespace P31RestKit.MiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj) => JsonText.Encode(obj);
		public static object Deserialize(string json) => JsonText.Decode(json);
	}
}
