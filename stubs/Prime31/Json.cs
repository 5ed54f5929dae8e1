// Stand-in for Prime31's JSON helper (Prime31.Json): hands on to System.Text.Json; objects decode to
// Dictionary<string, object>, arrays to List<object>.
namespace Prime31
{
	public static class Json
	{
		public static string jsonEncode(object obj) => P31RestKit.JsonText.Encode(obj);
		public static object jsonDecode(string json) => P31RestKit.JsonText.Decode(json);
	}
}
