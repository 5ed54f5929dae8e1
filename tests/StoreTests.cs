/*
 * Tests the in-app store from the first tap to the granted coins, using the GoogleIAB class's
 * switches and recorded requests, consumes and owned purchases. Store builds the billing object,
 * and Menu or OldStorePrefab add the new or old store popup; tests then drive them by taps, direct
 * calls, frame steps and simulated time. Paid makes the next purchase succeed and sends its
 * receipt to a loopback listener. The collection URL it overwrites is static, so Dispose restores
 * it and closes that listener after each test. Without Paid, purchase answers are unpaid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : WorldTest
{
	/// <summary>
	/// Captured when the test instance is built, before any test changes it, so Dispose can put the
	/// shared static back.
	/// </summary>
	readonly string receiptUrl = Configuration.PURCHASE_DATA_COLLECTION_URL_GOOGLE;
	/// <summary>
	/// Created on first use by Paid and shared by later calls in the same test.
	/// </summary>
	Loopback server;

	public override void Dispose()
	{
		Configuration.PURCHASE_DATA_COLLECTION_URL_GOOGLE = receiptUrl;
		server?.Dispose();
		base.Dispose();
	}

	/// <summary>The next purchase is paid; its receipt goes to a loopback listener.</summary>
	Loopback Paid()
	{
		// Repeated calls reuse the one listener, so all receipts of a test land in one list.
		server ??= new Loopback("ok");
		Configuration.PURCHASE_DATA_COLLECTION_URL_GOOGLE = server.Url;
		// The flag covers the next purchase, so tests call Paid again before each paid purchase.
		GoogleIAB.nextPurchaseSucceeds = true;
		return server;
	}

	/// <summary>A scene with the store object (StoreKitOperations and TransactionOperations), billing set up.</summary>
	static void Store()
	{
		Kit.PuzzleScene();
		GameObject go = Kit.Build("Store", typeof(StoreKitOperations), typeof(TransactionOperations));
		go.GetComponent<StoreKitOperations>().NoPermissionPrefab = Kit.Prefab("NoPermission", typeof(Canvas), typeof(NoPermissionToBuy));
		// The object is activated only after NoPermissionPrefab is assigned, so its start-up code
		// already sees the prefab.
		go.SetActive(true);
		// Two steps complete the billing set-up before any purchase.
		Host.Steps(2);
	}

	/// <summary>The "UITest" menu's configuration object with the NewStorePopup prefab (four coin options).</summary>
	static void Menu()
	{
		GameObject store = Kit.Prefab("NewStorePopup", typeof(NewStorePopup));
		NewStorePopup popup = store.GetComponent<NewStorePopup>();
		popup.CoinOptions = new List<GameObject>();
		popup.OptionSelected = new List<bool>();
		for (int i = 0; i < 4; i++)
		{
			// Each option gets Frame with Coins and then Price as children; the tests reach Price
			// as the frame's second child, so this order matters.
			GameObject option = Host.Child(store, "Option" + i), frame = Host.Child(option, "Frame");
			Host.Child(frame, "Coins", typeof(Image));
			Host.Child(frame, "Price", typeof(Image));
			popup.CoinOptions.Add(option);
			popup.OptionSelected.Add(false);
		}
		GameObject menu = Kit.Build("PuzzlesMenu", typeof(PuzzlesMenuConfiguration));
		menu.GetComponent<PuzzlesMenuConfiguration>().StorePopup = store;
		menu.SetActive(true);
		new GameObject("ThemeSound").AddComponent<AudioSource>();
	}

	/// <summary>PopupManager's old store prefab: StorePopupScript with three selectable packs, pack1 the default.</summary>
	static void OldStorePrefab()
	{
		GameObject prefab = Kit.Prefab("StorePopup", typeof(StorePopupScript), typeof(SelectableButtonsController));
		GameObject[] packs = prefab.GetComponent<SelectableButtonsController>().selectableButtons;
		// Pack ids are 1-based ("pack1" for index 0); only the first pack is selected by default.
		for (int i = 0; i < packs.Length; i++)
		{
			SelectableButton b = packs[i].AddComponent<SelectableButton>();
			b.id = "pack" + (i + 1);
			b.defaultSelected = i == 0;
			b.normalState = Host.Child(packs[i], "Normal", typeof(MeshRenderer));
			b.selectedState = Host.Child(packs[i], "Selected", typeof(MeshRenderer));
		}
		PopupManager.instance.storePopupPrefab = prefab;
	}

	static StorePopupScript OpenOldStore()
	{
		// The HUD camera is set before showing so the popup gets it.
		PopupManager.instance.hudCam = Kit.HudCam;
		PopupManager.instance.showStorePopup();
		return Object.FindObjectOfType<StorePopupScript>();
	}

	/// <summary>
	/// Gives the message text, or null when no message popup is open.
	/// </summary>
	static string Message() => Object.FindObjectOfType<MessagePopup>()?.textField.text;
	/// <summary>
	/// Flurry event names ending in "purchase", in logging order.
	/// </summary>
	static string[] PurchaseLogs() => FlurryAnalytics.events.Select(e => e.name).Where(n => n.EndsWith("purchase")).ToArray();

	[Fact]
	public void NewStoreChosenPackTappedAgainIsBoughtAndPaidGrantsItsCoins()
	{
		Store();
		Menu();
		PuzzlesMenuConfiguration.instance.ShowStorePopup();
		Host.Step();
		NewStorePopup popup = Object.FindObjectOfType<NewStorePopup>();
		Assert.Equal("Get more Zold", popup.StoreTitle.text);
		Assert.True(PuzzlesMenuConfiguration.GetIsPopupShown());

		// Pack numbers are 1-based, so pack 3 marks index 2; the first selection only highlights
		// and buys nothing.
		popup.SelectPack(3);
		Assert.Equal(new[] { false, false, true, false }, popup.OptionSelected);
		// The selected sprite is set on that option's Price image.
		Assert.Equal(popup.SELECTED_IMAGE_SPRITE, popup.CoinOptions[2].transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite);
		Assert.Empty(GoogleIAB.purchaseRequests);

		Paid();
		// Selecting the already chosen pack again buys it.
		popup.SelectPack(3);
		Host.Steps(2);
		Assert.Equal(20000, Configuration.coins());
		// Coin packs are consumed once they are granted.
		Assert.Equal(new[] { "bpa_pack_3_" }, GoogleIAB.consumeRequests);
		Assert.Equal("You just bought 20000 Zold. You now have 20000 Zold.", Message());
		Assert.Equal("20000 ZOLD", popup.CurrentZold.text);

		// Buy presses are ignored for 15 s; the second purchase is logged as such.
		popup.onBuyPressed();
		Assert.Single(GoogleIAB.purchaseRequests);
		Host.Run(15);
		Paid();
		popup.onBuyPressed();
		Host.Steps(2);
		Assert.Equal(40000, Configuration.coins());
		// The first and second purchases log different events.
		Assert.Equal(new[] { FlurryEvents.FIRST_PURCHASE, FlurryEvents.SECOND_PURCHASE }, PurchaseLogs());

		// Escape closes the popup and clears the menu's popup-shown state.
		Kit.Escape();
		Host.Step();
		Assert.Null(Object.FindObjectOfType<NewStorePopup>());
		Assert.False(PuzzlesMenuConfiguration.GetIsPopupShown());
	}

	[Fact]
	public void BuyCoinsOpensTheOldStoreWhoseSelectedPackIsBoughtAndCloseShutsIt()
	{
		Store();
		OldStorePrefab();
		GameObject buyCoins = Kit.Live("BuyCoins", typeof(BoxCollider), typeof(BuyCoins));
		// The tap is hit-tested through the main camera, while the store it opens uses the HUD
		// camera.
		Kit.Tap(buyCoins, Kit.MainCamera);
		StorePopupScript store = Object.FindObjectOfType<StorePopupScript>();
		Assert.Equal(Kit.HudCam, store.hudCam);

		// Tapping the second pack selects pack2, so the purchase asks for bpa_pack_2_.
		Kit.Tap(store.GetComponent<SelectableButtonsController>().selectableButtons[1]);
		Paid();
		Kit.Tap(store.buyButton);
		Host.Steps(2);
		Assert.Equal(new[] { "bpa_pack_2_" }, GoogleIAB.purchaseRequests);
		Assert.Equal(8000, Configuration.coins());
		Assert.Equal("You just bought 8000 Zold. You now have 8000 Zold.", Message());
		// A paid purchase closes the old store and leaves only the message.
		Assert.Null(Object.FindObjectOfType<StorePopupScript>());

		Kit.Tap(Object.FindObjectOfType<MessagePopup>().okButton);
		Assert.Null(Message());
		Kit.Tap(buyCoins, Kit.MainCamera);
		Kit.Tap(Object.FindObjectOfType<StorePopupScript>().closeButton);
		Assert.Null(Object.FindObjectOfType<StorePopupScript>());
		Assert.False(PopupManager.isPopupActive());
	}

	[Fact]
	public void UnpaidAnswersLeaveCoinsAndAdsRemovedUntouched()
	{
		Store();
		OldStorePrefab();
		StorePopupScript store = OpenOldStore();
		GameObject removeAds = Kit.Live("RemoveAds", typeof(BoxCollider), typeof(RemoveAds));

		// No Paid call, so both answers come back unpaid; the old store buys the default pack1.
		Kit.Tap(store.buyButton);
		Kit.Tap(removeAds);
		Host.Steps(2);

		Assert.Equal(new[] { "bpa_pack_1_", "bpa_removeads" }, GoogleIAB.purchaseRequests);
		Assert.Equal(0, Configuration.coins());
		Assert.False(Configuration.adsRemoved());
		// The progress dialog is hidden once for each of the two requests, even though neither was
		// paid.
		Assert.Equal(2, EtceteraAndroid.progressDialogHides);
		Assert.Null(Message());
		// The store stays open and the remove-ads button stays shown after an unpaid answer.
		Assert.NotNull(Object.FindObjectOfType<StorePopupScript>());
		Assert.True(removeAds.activeSelf);
		Assert.Empty(PurchaseLogs());
	}

	[Fact]
	public void RemoveAdsNewAfterAnUnpaidAnswerCanBePressedAgainAndPaidHidesIt()
	{
		Store();
		Menu();
		RemoveAdsNew button = Kit.Live("RemoveAdsNew", typeof(RemoveAdsNew)).GetComponent<RemoveAdsNew>();
		Assert.Equal("Remove ads", button.text.text);
		Host.Step();

		button.onButtonPressed();
		Host.Steps(2);
		// An unpaid answer does not lift the 15 s lock, so this press sends nothing.
		button.onButtonPressed();
		Assert.Single(GoogleIAB.purchaseRequests);
		Assert.False(Configuration.adsRemoved());

		Host.Run(15);
		Paid();
		button.onButtonPressed();
		Host.Steps(2);
		Assert.Equal(new[] { "bpa_removeads", "bpa_removeads" }, GoogleIAB.purchaseRequests);
		Assert.True(Configuration.adsRemoved());
		Assert.False(button.gameObject.activeSelf);
		// Removing ads is never consumed, unlike the coin packs.
		Assert.Empty(GoogleIAB.consumeRequests);
	}

	[Fact]
	public void PaidPurchaseSendsItsReceiptToTheCollectionUrl()
	{
		Store();
		Menu();
		Loopback listener = Paid();
		Kit.Live("RemoveAdsNew", typeof(RemoveAdsNew)).GetComponent<RemoveAdsNew>().onButtonPressed();
		// The receipt upload is asynchronous, so frames run until the listener has a request.
		Assert.True(Host.RunUntil(() => listener.requests.Count > 0));

		GooglePurchase p = GoogleIAB.owned.Single();
		var (method, _, headers, body) = listener.requests.Single();
		// The body is form-encoded, so it is parsed as a query string.
		var form = System.Web.HttpUtility.ParseQueryString(body);
		Assert.Equal("POST", method);
		Assert.Equal("application/x-www-form-urlencoded", headers["Content-Type"]);
		// The form carries exactly udid and then receipt.
		Assert.Equal(new[] { "udid", "receipt" }, form.AllKeys);
		Assert.Equal(OpenUDID.value(), form["udid"]);
		// The receipt is base64 of "signedData=<purchase JSON>&signature=<signature>", with the
		// JSON fields in this order.
		Assert.Equal("signedData={\"orderId\":\"" + p.orderId + "\",\"packageName\":\"com.example.puzzles\",\"productId\":\"bpa_removeads\",\"purchaseTime\":" +
			p.purchaseTime + ",\"purchaseState\":0,\"purchaseToken\":\"" + p.purchaseToken + "\"}&signature=" + p.signature,
			Encoding.UTF8.GetString(System.Convert.FromBase64String(form["receipt"])));
	}

	[Fact]
	public void BillingNotSupportedShowsTheNoPermissionPopupThatClosesByButtonOrEscape()
	{
		// Billing support is switched off before the store object starts.
		GoogleIAB.billingSupported = false;
		Store();
		OldStorePrefab();
		GameObject canvas = Kit.Live("Canvas", typeof(Canvas));
		StorePopupScript store = OpenOldStore();

		Kit.Tap(store.buyButton);
		NoPermissionToBuy popup = Object.FindObjectOfType<NoPermissionToBuy>();
		// The no-permission popup is put under the scene's Canvas and draws with its own sorting.
		Assert.Equal(canvas.transform, popup.transform.parent);
		Assert.Equal("Purchases are not allowed on this device.", popup.NoPermissionText.text);
		Assert.True(popup.GetComponent<Canvas>().overrideSorting);
		popup.ClosePopup();
		// A step lets the destroy requested by ClosePopup take effect.
		Host.Step();
		Assert.Null(Object.FindObjectOfType<NoPermissionToBuy>());

		Kit.Tap(store.buyButton);
		Assert.NotNull(Object.FindObjectOfType<NoPermissionToBuy>());
		Kit.Escape();
		Assert.Null(Object.FindObjectOfType<NoPermissionToBuy>());
		Assert.Empty(GoogleIAB.purchaseRequests);
		Assert.Equal(0, Configuration.coins());
	}

	[Fact]
	public void AtStartOwnedPurchasesAreGrantedAndPacksConsumed()
	{
		// Purchases owned before start-up are granted while billing is set up.
		GoogleIAB.owned.Add(GoogleIAB.makePurchase("bpa_pack_4_"));
		GoogleIAB.owned.Add(GoogleIAB.makePurchase("bpa_removeads"));
		Store();
		Host.Steps(2);

		// Pack 4 alone gives 50000 coins.
		Assert.Equal(50000, Configuration.coins());
		Assert.True(Configuration.adsRemoved());
		Assert.Equal(new[] { "bpa_pack_4_" }, GoogleIAB.consumeRequests);
		// The pack is consumed and leaves the owned list; removing ads stays owned.
		Assert.Equal(new[] { "bpa_removeads" }, GoogleIAB.owned.Select(p => p.productId));
		Assert.Empty(GoogleIAB.purchaseRequests);
	}

	[Fact]
	public void UnknownProductIdsGrantNothing()
	{
		// Neither id matches a known product, so nothing is granted or consumed and no message
		// appears.
		GoogleIAB.owned.Add(GoogleIAB.makePurchase("bpa_pack_9_"));
		GoogleIAB.owned.Add(GoogleIAB.makePurchase("android.test.purchased"));
		Store();
		Host.Steps(2);

		Assert.Equal(0, Configuration.coins());
		Assert.False(Configuration.adsRemoved());
		Assert.Empty(GoogleIAB.consumeRequests);
		Assert.Null(Message());
	}

	[Fact]
	public void FreeCoinsOpensTheFreeZoldPopupWhoseButtonsWork()
	{
		Store();
		PopupManager.instance.freeZoldPrefab = Kit.Prefab("FreeZoldPopup", typeof(FreeZoldPopupScript));
		Kit.Tap(Kit.Live("FreeCoins", typeof(BoxCollider), typeof(FreeCoins)), Kit.MainCamera);
		FreeZoldPopupScript popup = Object.FindObjectOfType<FreeZoldPopupScript>();
		Assert.True(PopupManager.isPopupActive());

		Kit.Tap(popup.tapJoy2Button);
		// The second TapJoy button opens the external URL once.
		Assert.Equal(new[] { Configuration.EXTERNAL_TAPJOY_URL }, Application.urlsOpened);
		Kit.Tap(popup.closeButton);
		Assert.Null(Object.FindObjectOfType<FreeZoldPopupScript>());
		Assert.False(PopupManager.isPopupActive());
	}
}
