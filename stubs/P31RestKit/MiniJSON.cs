// Stand-in for the MiniJSON class in Prime31's P31RestKit library (P31RestKit.MiniJSON.Json): the scripts
// only import its namespace and call none of its methods, so the class is empty.
namespace P31RestKit.MiniJSON
{
	public static class Json { }
}
