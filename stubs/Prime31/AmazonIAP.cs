// Stand-in for Prime31's Amazon in-app purchasing plug-in (AmazonIAP, AmazonIAPManager, AmazonReceipt,
// AmazonItem): answers unpaid. A purchase fails unless a test has set nextPurchaseSucceeds; it never
// grants by itself. Events come on the next frame through the hidden AmazonIAPManager object.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class AmazonIAP
	{
		// ---- test control: set only by tests ----
		/// <summary>When set, the next purchase succeeds (and the switch goes back off).</summary>
		public static bool nextPurchaseSucceeds;
		public static string userId = "amazon-user-1";

		static bool sdkAnnounced;
		static int receipts;

		public static void Reset()
		{
			nextPurchaseSucceeds = false;
			userId = "amazon-user-1";
			sdkAnnounced = false;
			receipts = 0;
			AmazonIAPManager.Reset();
		}

		/// <summary>The SDK reports itself available (not in test mode) before its first answer.</summary>
		static void Later(Action raise)
		{
			if (!sdkAnnounced) { sdkAnnounced = true; AmazonIAPManager.Later(() => AmazonIAPManager.sdkAvailable(false)); }
			AmazonIAPManager.Later(raise);
		}

		public static void initiateItemDataRequest(string[] items)
		{
			List<AmazonItem> available = new List<AmazonItem>();
			foreach (string sku in items) available.Add(new AmazonItem { sku = sku });
			Later(() => AmazonIAPManager.itemDataRequestFinished(new List<string>(), available));
		}

		public static void initiateGetUserIdRequest()
		{
			string id = userId;
			Later(() => AmazonIAPManager.getUserIdResponse(id));
		}

		public static void initiatePurchaseRequest(string sku)
		{
			bool succeeds = nextPurchaseSucceeds;
			nextPurchaseSucceeds = false;
			if (!succeeds) { Later(() => AmazonIAPManager.purchaseFailed("FAILED")); return; }
			int n = ++receipts;
			AmazonReceipt receipt = new AmazonReceipt { sku = sku, token = "amazon-token-" + n };
			Later(() => AmazonIAPManager.purchaseSuccessful(receipt));
		}
	}

	/// <summary>The manager that raises the purchasing events; one hidden object made on demand.</summary>
	public class AmazonIAPManager : PluginManager<AmazonIAPManager>
	{
		public static event Action<bool> onSdkAvailableEvent;
		public static event Action<string> onGetUserIdResponseEvent;
		public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
		public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;

		internal static void sdkAvailable(bool isTestMode) => onSdkAvailableEvent?.Invoke(isTestMode);
		internal static void getUserIdResponse(string userId) => onGetUserIdResponseEvent?.Invoke(userId);
		internal static void itemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> availableItems) => itemDataRequestFinishedEvent?.Invoke(unavailableSkus, availableItems);
		internal static void purchaseSuccessful(AmazonReceipt receipt) => purchaseSuccessfulEvent?.Invoke(receipt);
		internal static void purchaseFailed(string reason) => purchaseFailedEvent?.Invoke(reason);

		internal static void Reset()
		{
			onSdkAvailableEvent = null; onGetUserIdResponseEvent = null; itemDataRequestFinishedEvent = null;
			purchaseSuccessfulEvent = null; purchaseFailedEvent = null; purchaseUpdatesRequestSuccessfulEvent = null;
			ClearPending();
		}
	}

	public class AmazonReceipt
	{
		public string sku, token;
		public override string ToString() => "<AmazonReceipt> sku: " + sku + ", token: " + token;
	}

	public class AmazonItem
	{
		public string sku;
		public override string ToString() => "<AmazonItem> sku: " + sku;
	}
}
