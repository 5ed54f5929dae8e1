// Stand-in for the Heyzap ads SDK (Heyzap.HeyzapAds, Heyzap.HZInterstitialAd): records each interstitial
// shown, always has an ad available, and lets a test raise the display listener.
namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options) { }
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		public static int shows;
		public static AdDisplayListener listener;

		public static void Reset() { shows = 0; listener = null; }

		public static void Show() => shows++;
		public static bool IsAvailable() => true;
		public static void SetDisplayListener(AdDisplayListener listener) => HZInterstitialAd.listener = listener;

		/// <summary>For tests: the SDK reports an ad state ("available", "show", "hide", "click", "audio_starting", …).</summary>
		public static void raise(string adState, string adTag = null) => listener?.Invoke(adState, adTag);
	}
}
