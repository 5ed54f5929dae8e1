// Stand-in for Prime31's Facebook plug-in (FacebookAndroid, FacebookManager, Facebook, P31Error,
// FacebookSessionLoginBehavior): log-in succeeds and the session opens on the next frame through the
// hidden FacebookManager object; posts and dialogs are recorded and answered plainly.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public enum FacebookSessionLoginBehavior { SUPPRESS_SSO }

	/// <summary>An error the plug-in hands to its failure events.</summary>
	public class P31Error
	{
		public string message;
		public P31Error(string message) { this.message = message; }
		public override string ToString() => "<P31Error> " + message;
	}

	public static class FacebookAndroid
	{
		// ---- test control: set only by tests ----
		/// <summary>Whether log-in succeeds (sessionOpenedEvent) or fails (loginFailedEvent).</summary>
		public static bool loginSucceeds = true;

		// ---- what the code asked ----
		public static int logins;
		public static readonly List<(string action, Dictionary<string, string> parameters)> dialogs = new List<(string, Dictionary<string, string>)>();
		static bool sessionValid;

		public static void Reset()
		{
			loginSucceeds = true;
			logins = 0;
			dialogs.Clear();
			sessionValid = false;
			FacebookManager.Reset();
			Facebook.Reset();
		}

		public static void init(bool printDebugOutput) { }
		public static void setSessionLoginBehavior(FacebookSessionLoginBehavior loginBehavior) { }
		public static bool isSessionValid() => sessionValid;
		public static void logout() => sessionValid = false;

		public static void login()
		{
			logins++;
			if (!loginSucceeds) { FacebookManager.Later(() => FacebookManager.loginFailed(new P31Error("Login failed"))); return; }
			FacebookManager.Later(() => { sessionValid = true; FacebookManager.sessionOpened(); });
		}

		public static void showDialog(string dialogType, Dictionary<string, string> options)
		{
			dialogs.Add((dialogType, options == null ? null : new Dictionary<string, string>(options)));
			string url = "fbconnect://success?post_id=post-" + dialogs.Count;
			FacebookManager.Later(() => FacebookManager.dialogCompletedWithUrl(url));
		}
	}

	/// <summary>The manager that raises the session and dialog events; one hidden object made on demand.</summary>
	public class FacebookManager : PluginManager<FacebookManager>
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;
		public static event Action<P31Error> dialogFailedEvent;
		public static event Action reauthorizationSucceededEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;

		internal static void sessionOpened() => sessionOpenedEvent?.Invoke();
		internal static void loginFailed(P31Error error) => loginFailedEvent?.Invoke(error);
		internal static void dialogCompletedWithUrl(string url) => dialogCompletedWithUrlEvent?.Invoke(url);

		internal static void Reset()
		{
			sessionOpenedEvent = null; loginFailedEvent = null; dialogCompletedWithUrlEvent = null;
			dialogFailedEvent = null; reauthorizationSucceededEvent = null; reauthorizationFailedEvent = null;
			ClearPending();
		}
	}

	/// <summary>The Graph API side: Facebook.instance records each post and calls its completion handler at once.</summary>
	public class Facebook
	{
		public static Facebook instance { get; private set; } = new Facebook();
		public bool debugRequests;
		public readonly List<(string message, string link, string linkName, string linkToImage, string caption)> posts =
			new List<(string, string, string, string, string)>();

		internal static void Reset() => instance = new Facebook();

		public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
		{
			posts.Add((message, link, linkName, linkToImage, caption));
			Dictionary<string, object> result = new Dictionary<string, object> { { "id", "post-" + posts.Count } };
			completionHandler?.Invoke(null, result);
		}
	}
}
