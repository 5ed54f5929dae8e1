// Stand-in for the engine's Android bridge (UnityEngine.AndroidJavaClass, AndroidJavaObject): a device with
// no Java behind it. UnityPlayer.currentActivity.getIntent() gives the launch intent that the host sets
// (action and data URI); org.OpenUDID.OpenUDID_manager answers sync, isInitialized and getOpenUDID
// (OpenUDID.value()) as a device holding that library; every other call returns null or the default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal string kind;
		internal string value;

		public AndroidJavaObject(string className, params object[] args) { kind = className; }
		internal AndroidJavaObject(string kind, string value, bool device) { this.kind = kind; this.value = value; }

		public T Call<T>(string methodName, params object[] args) => Convert<T>(Answer(methodName));
		public T GetStatic<T>(string fieldName) => Convert<T>(StaticField(fieldName));
		public T CallStatic<T>(string methodName, params object[] args) => Convert<T>(StaticAnswer(methodName));
		public void CallStatic(string methodName, params object[] args) => StaticAnswer(methodName);
		public void Dispose() { }

		object Answer(string method)
		{
			switch (kind + "." + method)
			{
				case "activity.getIntent": return new AndroidJavaObject("intent", null, true);
				case "intent.getAction": return AndroidJavaClass.intentAction;
				case "intent.getData": return AndroidJavaClass.intentData == null ? null : new AndroidJavaObject("uri", AndroidJavaClass.intentData, true);
				case "intent.getDataString": return AndroidJavaClass.intentData;
				case "uri.toString": return value;
				default: return null;
			}
		}

		object StaticAnswer(string method)
		{
			if (kind != "org.OpenUDID.OpenUDID_manager") return null;
			switch (method)
			{
				case "sync": AndroidJavaClass.openUdidSynced = true; return null;
				case "isInitialized": return AndroidJavaClass.openUdidSynced;
				case "getOpenUDID": return OpenUDID.value();
				default: return null;
			}
		}

		object StaticField(string field) =>
			kind == "com.unity3d.player.UnityPlayer" && field == "currentActivity" ? new AndroidJavaObject("activity", null, true) : null;

		static T Convert<T>(object o) => o is T t ? t : default(T);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		internal static string intentAction;
		internal static string intentData;
		internal static bool openUdidSynced;
		public AndroidJavaClass(string className) : base(className) { }
	}
}
