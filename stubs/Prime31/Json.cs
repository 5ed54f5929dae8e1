// Stand-in for Prime31's JSON helper (Prime31.Json): encodes through System.Text.Json.
namespace Prime31
{
	public static class Json
	{
		public static string jsonEncode(object obj) => P31RestKit.JsonText.Encode(obj);
	}
}
