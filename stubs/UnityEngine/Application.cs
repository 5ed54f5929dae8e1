// Stand-in for the engine's UnityEngine.Application on an Android device: level loads are recorded
// (and clear the objects not kept), isEditor is false, the platform is Android, the language English.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		static readonly List<string> levelNames = new List<string>();

		/// <summary>The level last asked for, by name (or by index when asked by number).</summary>
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; }
		/// <summary>Every level asked for since the world was last reset, in order.</summary>
		public static readonly List<string> levelsRequested = new List<string>();
		/// <summary>Every URL opened since the world was last reset.</summary>
		public static readonly List<string> urlsOpened = new List<string>();
		public static bool quitRequested { get; private set; }

		public static bool isEditor => false;
		public static bool isWebPlayer => false;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		internal static void SetLevels(string[] names) { levelNames.Clear(); levelNames.AddRange(names); }

		static int IndexOf(string name)
		{
			int i = levelNames.IndexOf(name);
			if (i < 0) { levelNames.Add(name); i = levelNames.Count - 1; }
			return i;
		}

		public static void LoadLevel(string name) => Load(name, IndexOf(name));

		static void Load(string name, int index)
		{
			loadedLevelName = name;
			loadedLevel = index;
			levelsRequested.Add(name);
			World.LoadLevel(index);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return new AsyncOperation { finished = true };
		}

		public static void OpenURL(string url) => urlsOpened.Add(url);
		public static void Quit()
		{
			quitRequested = true;
			World.SendToAll("OnApplicationQuit", null, false);
		}

		internal static void Reset()
		{
			loadedLevelName = "";
			loadedLevel = 0;
			levelNames.Clear();
			levelsRequested.Clear();
			urlsOpened.Clear();
			quitRequested = false;
			systemLanguage = SystemLanguage.English;
		}
	}
}
