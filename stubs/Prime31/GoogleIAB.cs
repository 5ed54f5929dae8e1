// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo): answers unpaid. A purchase fails unless a test has set nextPurchaseSucceeds; it never
// grants by itself. Events come on the next frame through the hidden GoogleIABManager object.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIAB
	{
		// ---- test control: set only by tests ----
		/// <summary>Whether init answers billingSupportedEvent (else billingNotSupportedEvent).</summary>
		public static bool billingSupported = true;
		/// <summary>When set, the next purchase succeeds (and the switch goes back off).</summary>
		public static bool nextPurchaseSucceeds;
		/// <summary>Purchases owned and not yet consumed: what queryInventory answers with.</summary>
		public static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
		public static string packageName = "com.example.puzzles";

		// ---- what the code asked ----
		public static bool serviceBound;
		public static readonly List<string> purchaseRequests = new List<string>();
		public static readonly List<string> consumeRequests = new List<string>();
		static int orders;

		public static void Reset()
		{
			billingSupported = true;
			nextPurchaseSucceeds = false;
			owned.Clear();
			packageName = "com.example.puzzles";
			serviceBound = false;
			purchaseRequests.Clear();
			consumeRequests.Clear();
			orders = 0;
			GoogleIABManager.Reset();
		}

		/// <summary>A purchase with plain generated order id, token, signature and time; for tests to add to owned.</summary>
		public static GooglePurchase makePurchase(string productId)
		{
			int n = ++orders;
			return new GooglePurchase
			{
				productId = productId, packageName = packageName, orderId = "order-" + n, purchaseToken = "token-" + n,
				signature = "signature-" + n, purchaseTime = 1400000000000L + n * 1000L
			};
		}

		// ---- the plug-in's calls ----

		public static void init(string publicKey)
		{
			// The publicKey argument is ignored, so no purchase signature is ever checked; the
			// plug-in uses that key to verify the signatures of purchases.
			bool supported = billingSupported;
			serviceBound = supported;
			GoogleIABManager.Later(() => { if (supported) GoogleIABManager.billingSupported(); else GoogleIABManager.billingNotSupported("Billing service unavailable on device."); });
		}

		public static void unbindService() => serviceBound = false;

		public static void queryInventory(string[] skus)
		{
			if (!serviceBound) { GoogleIABManager.Later(() => GoogleIABManager.queryInventoryFailed("Billing service not set up.")); return; }
			List<GooglePurchase> purchases = new List<GooglePurchase>(owned);
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			// Every requested sku comes back as a product with only productId set, whether or not
			// it exists. Google Play leaves out ids it does not know and fills in details such as
			// title, price and description.
			foreach (string sku in skus) infos.Add(new GoogleSkuInfo { productId = sku });
			GoogleIABManager.Later(() => GoogleIABManager.queryInventorySucceeded(purchases, infos));
		}

		public static void purchaseProduct(string sku)
		{
			purchaseRequests.Add(sku);
			bool succeeds = serviceBound && nextPurchaseSucceeds;
			nextPurchaseSucceeds = false;
			if (!succeeds) { GoogleIABManager.Later(() => GoogleIABManager.purchaseFailed("User canceled.", 1)); return; }
			// Here a sku already in owned can be bought again, and each purchase adds one more
			// entry. Google Play refuses a second purchase of an item that is owned and not yet
			// consumed.
			GooglePurchase purchase = makePurchase(sku);
			owned.Add(purchase);
			GoogleIABManager.Later(() => GoogleIABManager.purchaseSucceeded(purchase));
		}

		public static void consumeProduct(string sku)
		{
			consumeRequests.Add(sku);
			GooglePurchase purchase = owned.Find(p => p.productId == sku);
			if (purchase == null) { GoogleIABManager.Later(() => GoogleIABManager.consumePurchaseFailed("Item not owned: " + sku)); return; }
			owned.Remove(purchase);
			GoogleIABManager.Later(() => GoogleIABManager.consumePurchaseSucceeded(purchase));
		}
	}

	/// <summary>The manager that raises the billing events; one hidden object made on demand.</summary>
	public class GoogleIABManager : PluginManager<GoogleIABManager>
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void billingSupported() => billingSupportedEvent?.Invoke();
		internal static void billingNotSupported(string error) => billingNotSupportedEvent?.Invoke(error);
		internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => queryInventorySucceededEvent?.Invoke(purchases, skus);
		internal static void queryInventoryFailed(string error) => queryInventoryFailedEvent?.Invoke(error);
		internal static void purchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
		internal static void purchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);
		internal static void consumePurchaseSucceeded(GooglePurchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);
		internal static void consumePurchaseFailed(string error) => consumePurchaseFailedEvent?.Invoke(error);

		internal static void Reset()
		{
			billingSupportedEvent = null; billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null; queryInventoryFailedEvent = null;
			purchaseSucceededEvent = null; purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null; consumePurchaseFailedEvent = null;
			ClearPending();
		}
	}

	public class GooglePurchase
	{
		public string packageName, orderId, productId, purchaseToken, signature;
		public long purchaseTime;
		public override string ToString() => "<GooglePurchase> productId: " + productId + ", orderId: " + orderId + ", purchaseTime: " + purchaseTime;
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public override string ToString() => "<GoogleSkuInfo> productId: " + productId;
	}
}
