// Stand-in for the engine's UnityEngine.PlayerPrefs: a key/value store kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();

		public static void SetInt(string key, int value) => store[key] = value;
		public static void SetFloat(string key, float value) => store[key] = value;
		public static void SetString(string key, string value) => store[key] = value;
		public static int GetInt(string key, int defaultValue) => store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static int GetInt(string key) => GetInt(key, 0);
		public static float GetFloat(string key, float defaultValue) => store.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static string GetString(string key, string defaultValue) => store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static bool HasKey(string key) => store.ContainsKey(key);
		public static void DeleteAll() => store.Clear();
		/// <summary>
		/// Values live only in memory and Save writes nothing, while Unity keeps them in the
		/// device's storage across runs.
		/// </summary>
		public static void Save() { }
	}
}
