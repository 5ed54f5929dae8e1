// Stand-in for Prime31's Etcetera plug-in for Android (EtceteraAndroid): records the composers, web views
// and progress-dialog calls it is asked for and answers plainly (an SMS composer is there).
using System.Collections.Generic;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static bool smsComposerAvailable = true;
		public static readonly List<(string toAddress, string subject, string text, bool isHTML)> emailComposers = new List<(string, string, string, bool)>();
		public static readonly List<string> smsComposers = new List<string>();
		public static readonly List<string> webViews = new List<string>();
		public static int progressDialogHides;

		public static void Reset()
		{
			smsComposerAvailable = true;
			emailComposers.Clear();
			smsComposers.Clear();
			webViews.Clear();
			progressDialogHides = 0;
		}

		public static void hideProgressDialog() => progressDialogHides++;
		public static bool isSMSComposerAvailable() => smsComposerAvailable;
		public static void showSMSComposer(string body) => smsComposers.Add(body);
		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) => emailComposers.Add((toAddress, subject, text, isHTML));
		public static void showCustomWebView(string url, bool disableTitle, bool disableBackButton) => webViews.Add(url);
		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool alwaysAsk) { }
	}
}
