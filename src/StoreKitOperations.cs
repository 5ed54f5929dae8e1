/*
 * Bridges the game's shop to either the Amazon or the Google billing plugin, chosen by
 * Configuration.AMAZON_BUILD in Awake and again in OnDestroy, so the same set of static events is
 * added and later removed. Store callbacks set canMakePayments and productListReceived, which gate
 * buyProduct; until they arrive, a purchase attempt shows NoPermissionPrefab instead. Every
 * credited purchase, whether just bought or found by an inventory or updates query, goes through
 * purchaseSuccessfull, which hands it to TransactionOperations with the callback stored by the
 * last buyProduct or restoreTransactions call. Receipts of fresh purchases are also posted to a
 * collection URL by coroutines.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;

[Serializable]
public class StoreKitOperations : MonoBehaviour
{
		
		[NonSerialized]
		public static StoreKitOperations instance = null;
		/// <summary>
		/// Handed to TransactionOperations before each credited purchase so its popup uses this
		/// camera.
		/// </summary>
		public Camera hudCam;
		/// <summary>
		/// Shown under the scene's Canvas when buyProduct is called before the store reports that
		/// it can take payments.
		/// </summary>
		public GameObject NoPermissionPrefab;
	
	
		void  Awake (){
				
			if (instance)
				print ("Only one instance of the StoreKitOperations script in a scene is allowed");
			else
			{
				instance = this;
				
			// The build flag decides which plugin's events are wired; OnDestroy tests the same
			// flag to unhook the matching set.
			if(Configuration.AMAZON_BUILD){
			
					AmazonIAPManager.itemDataRequestFinishedEvent += onAmazonItemDataRequestFinishedEvent;
					AmazonIAPManager.purchaseFailedEvent += onAmazonPurchaseFailedEvent;
					AmazonIAPManager.purchaseSuccessfulEvent += onAmazonPurchaseSuccessfulEvent;
					AmazonIAPManager.onSdkAvailableEvent += onAmazonSdkAvailableEvent;
					AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += onAmazonPurchaseUpdatesRequestSuccessfulEvent;
					AmazonIAPManager.onGetUserIdResponseEvent += onAmazonGetUserIdResponseEvent;
				
					// Asks the Amazon SDK for these item ids; its answer sets productListReceived,
					// which Amazon purchases wait for.
					string[] skus = new string[]{"bpam_pack_1_","bpam_pack_2_","bpam_pack_3_","bpam_pack_4_","bpam_removeAds"};
					AmazonIAP.initiateItemDataRequest(skus);
				
					// The returned user id is stored in amazonUserId and sent with each Amazon
					// receipt.
					AmazonIAP.initiateGetUserIdRequest();
				
				
			}else{
			
				GoogleIABManager.billingSupportedEvent += onGoogleBillingSupportedEvent;
				GoogleIABManager.billingNotSupportedEvent += onGoogleBillingNotSupportedEvent;
				GoogleIABManager.purchaseSucceededEvent += onGooglePurchaseSucceededEvent;
				GoogleIABManager.purchaseFailedEvent += onGooglePurchaseFailedEvent;
				GoogleIABManager.queryInventorySucceededEvent += onGoogleQueryInventorySucceededEvent;
				GoogleIABManager.queryInventoryFailedEvent += onGoogleQueryInventoryFailedEvent;
				GoogleIABManager.consumePurchaseSucceededEvent += onGoogleConsumePurchaseSucceededEvent;
				GoogleIABManager.consumePurchaseFailedEvent += onGoogleConsumePurchaseFailedEvent;
				
				// Billing support is reported back through billingSupportedEvent, which enables
				// payments and queries the inventory.
				GoogleIAB.init(Configuration.IAB_ANDROID_KEY);
			
			}
			}
		}
	
		/// <summary>
		/// Set by onGoogleBillingSupportedEvent or onAmazonSdkAvailableEvent; nothing here sets it
		/// back to false.
		/// </summary>
		private bool canMakePayments = false;
		/// <summary>
		/// Amazon only: becomes true once the item data response arrives, whatever that response
		/// contains.
		/// </summary>
		private bool productListReceived = false;
		
		void OnApplicationPause(bool pause) {
		
			// Only a resume matters here: if the Amazon item data never came back, it is requested
			// again so that buying becomes possible.
			if(pause) return;
		if(!productListReceived && Configuration.AMAZON_BUILD){
				string[] skus = new string[]{"bpam_pack_1_","bpam_pack_2_","bpam_pack_3_","bpam_pack_4_","bpam_removeAds"};
					AmazonIAP.initiateItemDataRequest(skus);
								
		}
		
		
		}
		
		/// <summary>
		/// Holds the callback name and target of the latest request; it is passed to every later
		/// credited purchase, including ones from inventory queries, until it is overwritten.
		/// </summary>
		private Hashtable buyCallback = null;
			
		public void buyProduct (string pid, int quantity, string callback, GameObject callbackTarget)
		{
		print("buying " + pid + " can?: " + canMakePayments + " " + productListReceived);
		// Amazon needs both the SDK and the item list, while Google needs only billing support;
		// for example, on Amazon with canMakePayments true but no item data yet, the else branch
		// shows the no-permission popup.
		if((Configuration.AMAZON_BUILD)? (canMakePayments && productListReceived): canMakePayments){
			
			// A callback is kept only when both the name and the target are given; otherwise the
			// field is cleared so an older request's callback is not reused.
			if(!String.IsNullOrEmpty(callback) && callbackTarget != null)
			{
					buyCallback = new Boo.Lang.Hash
					{
							{"callback", callback},
							{"callbackTarget", callbackTarget}
					};

					
			}else
			{
					buyCallback = null;
	}
	
			if(Configuration.AMAZON_BUILD){
				// The caller's product id is passed with the table for the active store to get the
				// id that store expects.
				string amaPid = ProductsIDs.getStoreId(pid, ProductsIDs.AMAZON_IDS);
				print("amaPid: " + amaPid);
	AmazonIAP.initiatePurchaseRequest(amaPid);
			}else{
				string googlePid = ProductsIDs.getStoreId(pid, ProductsIDs.GOOGLE_IDS);
				print("googlePid: " + googlePid);
				GoogleIAB.purchaseProduct(googlePid);
			}
			
			
	}
	else{
		
		// The popup is parented to the Canvas, placed 30 units below its centre, and given its own
		// sorting order of 5 so it draws above the shop.
		GameObject canvas = GameObject.Find("Canvas");
		GameObject lpShop = GameObject.Instantiate(NoPermissionPrefab) as GameObject;
		lpShop.transform.parent = canvas.transform;
		lpShop.transform.position = new Vector3(canvas.transform.position.x,canvas.transform.position.y-30);
		
		lpShop.GetComponent<Canvas>().overrideSorting = true;
		lpShop.GetComponent<Canvas>().sortingOrder = 5; 
		
	}

}
		
		   
			public void restoreTransactions (string callback, GameObject callbackTarget)
		{
			
// Uses the same gate as buyProduct and, when it passes, only records or clears the callback.
if((Configuration.AMAZON_BUILD)? (canMakePayments && productListReceived): canMakePayments){
			
					
				if(!String.IsNullOrEmpty(callback) && callbackTarget != null)
				{
						buyCallback = new Boo.Lang.Hash
						{
							{"callback", callback},
							{"callbackTarget", callbackTarget}
						};

					
				}else
				{
						buyCallback = null;
				}
			}
		}
		   
		
		void  onIOSPurchaseCancelled (string error){
				Dictionary<string,string> flurryParams = new Dictionary<string,string>();

// The first cancellation on this device sets the unique flag and fills the by-unique parameter;
// later cancellations fill the by-session parameter.
if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.PURCHASE_CANCEL)){
						flurryParams[ FlurryEvents.BY_UNIQUE ] = "Count";
						Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.PURCHASE_CANCEL, true);
				}else{
						flurryParams[ FlurryEvents.BY_SESSION ] = "Count";
				}
		
		}
		
		void  onIOSPurchaseFailed (string error){
				print ("onIOSPurchaseFailed: " + error);
		}
		
		void  onIOSRestoreTransactionsFinished (){
				print ("onIOS Restore Transactions Finished");
		}
		
		void onIOSRestoreTransactionsFailed (){
				print ("onIOS Restore Transactions FAIL");
		}
	  
	  IEnumerator sendReceiptToServer(string receipt){
			
			print("sendReceiptToServer: "+receipt);
			
		  string url = "";
	
		  string rec = ""; 
			string udid = "";	
			 
			 if (Configuration.AMAZON_BUILD) {
			 
					url = Configuration.PURCHASE_DATA_COLLECTION_URL_AMAZON;

							Hashtable recHash = new Hashtable();
							// Null until onAmazonGetUserIdResponseEvent has fired.
							recHash["user"] = amazonUserId;
							recHash["purchaseToken"] = receipt;
					rec = Prime31.Json.jsonEncode(recHash); 
					rec = UtilsEx.ConvertStringToBase64 (	rec);
					print(rec);
					
				udid = OpenUdidAndroid.getOpenUDID();

	  }
			 
			 
			 
			 
					 WWWForm form = new WWWForm();
						 form.AddField("udid", udid);
						 form.AddField("receipt", rec);


	  var w = new WWW(url, form);
			// The coroutine resumes when the request completes; an error is only printed, and the
			// receipt is not sent again.
			yield return w;

		if (w.error != null) {
			
			
				print (w.error);
				
		}else{
			
				print ("no error");
				
		}
	}

/// <summary>
/// Rebuilds the purchase data as a JSON string by concatenation, joins it with the signature in a
/// form-encoded style string, base64-encodes the whole string and posts it with the udid.
/// </summary>
IEnumerator sendReceiptToServerGoogle(GooglePurchase purchase){
			
		  string url =  Configuration.PURCHASE_DATA_COLLECTION_URL_GOOGLE;
			string rec ="";
		 
			        	string udid = OpenUdidAndroid.getOpenUDID();
			
			string signedDataJson = "{\"orderId\":\"" + purchase.orderId + "\",\"packageName\":\"" + purchase.packageName + "\",\"productId\":\"" + purchase.productId 
				+ "\",\"purchaseTime\":" + purchase.purchaseTime + ",\"purchaseState\":" + 0  +",\"purchaseToken\":\"" + purchase.purchaseToken + "\"}";
			
			rec = "signedData=" + signedDataJson  + "&signature="  + purchase.signature;
			
			rec = UtilsEx.ConvertStringToBase64 (	rec);

					 WWWForm form = new WWWForm();
						 form.AddField("udid", udid);
						 form.AddField("receipt", rec);


	  var w = new WWW(url, form);
			yield return w;

		if (w.error != null) {
			
				print (w.error);
		}else{
			
				print ("no error");
				
		}
	}
	
		/// <summary>
		/// Payments are enabled before the inventory query, so a purchase can start even if that
		/// query fails.
		/// </summary>
		void onGoogleBillingSupportedEvent() {
			canMakePayments = true;
			
			string[] skus = new string[]{"bpa_pack_1_","bpa_pack_2_","bpa_pack_3_","bpa_pack_4_","bpa_removeAds"};
			GoogleIAB.queryInventory( skus );
		}
	
	void onGoogleBillingNotSupportedEvent( string error ) {
			print("billingNotSupportedEvent: " + error );
	}

	void onGooglePurchaseSucceededEvent( GooglePurchase purchase ) {
			print("onGooglePurchaseSucceededEvent: " + purchase + " purchase time: " + purchase.purchaseTime );
			
				// The purchase is credited before the receipt upload starts, so crediting does not
				// wait on the server reply.
				purchaseSuccessfull(purchase.productId, 1);
				
					StartCoroutine(sendReceiptToServerGoogle(purchase));
				
	}
	
	void onGooglePurchaseFailedEvent( string error, int response ) {
			
		
			print ("onGooglePurchaseFailedEvent " + error);
			
			// Hides the Android progress dialog on failure, as proceedPurchase does on success.
			EtceteraAndroid.hideProgressDialog();
	}

	void onGoogleQueryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) {
			
			print("onGoogleQueryInventorySucceededEvent");
			// Each owned purchase is credited through purchaseSuccessfull; for coin packs,
			// purchaseCoins then consumes it, so a pack left unconsumed by an earlier session is
			// credited and consumed here.
			foreach(GooglePurchase purchase in purchases){
				
				purchaseSuccessfull(purchase.productId, 1);
				
			}
	}
	
	void onGoogleQueryInventoryFailedEvent( string error ) {
			Debug.Log("onGoogleQueryInventoryFailedEvent: " + error );
	}

	void onGoogleConsumePurchaseSucceededEvent( GooglePurchase purchase ) {
	
		
		print ("onGoogleConsumePurchaseSucceededEvent: "+purchase.productId);
	
	}
	
	void onGoogleConsumePurchaseFailedEvent( string error ) {
			
	
			
		
	}
		  
		  
	void onAmazonItemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> availableItems){
			
			print("onAmazonItemDataRequestFinishedEvent: " + availableItems.Count);
			// Set even when availableItems is empty or some skus are unavailable.
			productListReceived = true;
	}

	
	  void onAmazonPurchaseFailedEvent (string reason){
				print ("onAmazonPurchaseFailedEvent: " + reason);
				
			EtceteraAndroid.hideProgressDialog();
	}
		
		/// <summary>
		/// Filled by onAmazonGetUserIdResponseEvent and read by sendReceiptToServer.
		/// </summary>
		private string amazonUserId = null;
	  
	  void onAmazonPurchaseSuccessfulEvent(AmazonReceipt receipt){
			print ("onAmazonPurchaseSuccessfulEvent: " + receipt + " " + receipt.token);
		
			
				// On Amazon the receipt upload starts before crediting; the coroutine runs over
				// later frames either way.
				StartCoroutine(sendReceiptToServer(receipt.token));
		
			purchaseSuccessfull(receipt.sku, 1);
	}
	
	
	  void onAmazonSdkAvailableEvent( bool isTestMode ){

		  print("onAmazonSdkAvailableEvent: " + isTestMode);
		  
		  canMakePayments = true;
  }

  void onAmazonPurchaseUpdatesRequestSuccessfulEvent(List<string> revokedSkus, List<AmazonReceipt> receipts){

	  foreach(AmazonReceipt receipt in receipts) {
		  
		  // Each receipt returned by a purchase updates request is credited again with quantity 1.
		  purchaseSuccessfull(receipt.sku, 1);
	  }
  }

	void onAmazonGetUserIdResponseEvent( string userId ){
		amazonUserId = userId;
	}
		  
		
		/// <summary>
		/// Credits through TransactionOperations, then logs at most one analytics event: the first
		/// purchase or, once that flag is set, the second; from the third purchase on nothing is
		/// logged.
		/// </summary>
		void  purchaseSuccessfull (string productId, int quantity){
				TransactionOperations.instance.hudCam = hudCam;
				TransactionOperations.instance.proceedPurchase (productId, quantity, buyCallback);
				
				if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE) || !Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SECOND_PURCHASE)){
						Dictionary<string,string> flurryParams = new Dictionary<string,string>();
						
						
						// The labels show the value is in seconds: 90000 falls in 86400 to 172800
						// and becomes "1d-2d", while any value below 3600, including a negative
						// one, becomes "< 1h".
						int time = (int)Configuration.timePurchase();
						
						string timeFlurry = null;
						
							if(time < 3600)	timeFlurry = "< 1h";
							else
							if(time >= 3600 && time < 86400)	timeFlurry = "1h-1d";
							else
							if(time >= 86400 && time < 172800)	timeFlurry = "1d-2d";
							else
							if(time >= 172800 && time < 259200)	timeFlurry = "2d-3d";
							else
							if(time >= 259200 && time < 432000)	timeFlurry = "3d-5d";
							else
							if(time >= 432000 && time < 864000)	timeFlurry = "5d-10d";
							else
							if(time >= 864000 && time < 1296000)	timeFlurry = "10d-15d";
							else
							if(time >= 1296000 && time < 1728000)	timeFlurry = "15d-20d";
							else
							if(time >= 1728000 && time < 2592000)	timeFlurry = "20d-30d";
							else
							if(time >= 2592000 && time < 3888000)	timeFlurry = "30d-45d";
							else
							if(time >= 3888000 && time < 5184000)	timeFlurry = "45d-60d";
							else
							if(time >= 5184000)	timeFlurry = "60d+";
							else
							timeFlurry = "error..";
						flurryParams[ FlurryEvents.BY_UNIQUE ] = timeFlurry;
						
						// Each flag is set before logging so the same milestone is not logged
						// twice.
						if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE)){
								Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE, true);
								FlurryAnalytics.logEvent( FlurryEvents.FIRST_PURCHASE, flurryParams, false );
						}
						else
						if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SECOND_PURCHASE)){
								Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SECOND_PURCHASE, true);
								FlurryAnalytics.logEvent( FlurryEvents.SECOND_PURCHASE, flurryParams, false );
						}
				}
		
		}
		
		void  destroyMessagePopupStoreKit (){
				PopupManager.instance.clearMessages ();
		}
		
		/// <summary>
		/// Unsubscribing is needed because the manager events are static and would keep referencing
		/// this component after it is destroyed.
		/// </summary>
		void OnDestroy(){
			
			if(Configuration.AMAZON_BUILD){
			
					AmazonIAPManager.itemDataRequestFinishedEvent -= onAmazonItemDataRequestFinishedEvent;
					AmazonIAPManager.purchaseFailedEvent -= onAmazonPurchaseFailedEvent;
					AmazonIAPManager.purchaseSuccessfulEvent -= onAmazonPurchaseSuccessfulEvent;
					AmazonIAPManager.onSdkAvailableEvent -= onAmazonSdkAvailableEvent;
					AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= onAmazonPurchaseUpdatesRequestSuccessfulEvent;
					AmazonIAPManager.onGetUserIdResponseEvent -= onAmazonGetUserIdResponseEvent;
			}else{
			
				GoogleIABManager.billingSupportedEvent -= onGoogleBillingSupportedEvent;
				GoogleIABManager.billingNotSupportedEvent -= onGoogleBillingNotSupportedEvent;
				GoogleIABManager.purchaseSucceededEvent -= onGooglePurchaseSucceededEvent;
				GoogleIABManager.purchaseFailedEvent -= onGooglePurchaseFailedEvent;
				GoogleIABManager.queryInventorySucceededEvent -= onGoogleQueryInventorySucceededEvent;
				GoogleIABManager.queryInventoryFailedEvent -= onGoogleQueryInventoryFailedEvent;
				GoogleIABManager.consumePurchaseSucceededEvent -= onGoogleConsumePurchaseSucceededEvent;
				GoogleIABManager.consumePurchaseFailedEvent -= onGoogleConsumePurchaseFailedEvent;
				
				// Releases the Google billing service connection opened by GoogleIAB.init.
				GoogleIAB.unbindService();

			}
		}
}
