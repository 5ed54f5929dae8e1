/*
 * Credits a confirmed store purchase by mapping the store product id to an internal value id. Coin
 * packs add coins, save prefs and, on Google builds, consume the product, while other items apply
 * their effect and fire the caller's callback.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class TransactionOperations : MonoBehaviour
{
	
	
		public Camera hudCam;
		
		[NonSerialized]
		public static TransactionOperations instance = null;
		
		void  Awake ()
		{
			if (instance)
				print ("Only one instance of the TransactionOperations script in a scene is allowed");
			else
				instance = this;
		}
		
		
		public void proceedPurchase(string productId, int quantity, Hashtable buyCallback){
				
					string valueId = null;

					// A missing key gives null from the Hashtable, which the switch sends to
					// default, so nothing is credited but the dialog still closes.
					if(Configuration.AMAZON_BUILD) valueId = (string) ProductsIDs.AMAZON_IDS[productId];
					else valueId = (string) ProductsIDs.GOOGLE_IDS[productId];
					
			string converted = valueId;
			
				switch(converted){
				case "pack1":
				case "pack2":
				case "pack3":
				case "pack4":
				case ("android.test.purchased"):
						purchaseCoins(valueId, quantity, productId);
					break;
				
				case "removeAds":
					purchaseOthers(valueId, buyCallback);
					break;
					
					default:
				
					break;
				}
				
					Prime31.EtceteraAndroid.hideProgressDialog();
				
				
		}
		
		void  purchaseCoins (string valueId, int quantity, string productId){
					
						print("purchaseCoins");
				
				// For example, if VALUES gives 500 and quantity is 2, then 1000 coins are added
				// and shown in the popup.
				int coinsToGive = (int) ProductsIDs.VALUES[valueId];
				
				
				Configuration.coins ( Configuration.coins() + (coinsToGive * quantity));
				PlayerPrefs.Save();
				
				// Consuming the product lets the same Google product be bought again.
				if(!Configuration.AMAZON_BUILD) Prime31.GoogleIAB.consumeProduct(productId);
				
				PopupManager.instance.hudCam = hudCam;
				string message = Localizer.getString("youJustBought",new string[]{(coinsToGive * quantity).ToString(),Configuration.coins().ToString()});
				PopupManager.instance.showMessage(message, "destroyMessagePopupTransactions", this.gameObject, true);
		
		}
		
		
		void  purchaseOthers (string valueId, Hashtable buyCallback){
				
				print("purchaseOthers: " + valueId);
				
				switch (valueId)
				{
						
				
				case "removeAds":	
				Configuration.adsRemoved(true);
						break;
				default:
			
					
						break;
				}
						
						if(buyCallback != null)
						{
								GameObject callbackTarget = (GameObject) buyCallback["callbackTarget"];
								string callback = (string) buyCallback["callback"];
								// DontRequireReceiver lets a target without that method ignore the
								// message.
								callbackTarget.SendMessage(callback,null,SendMessageOptions.DontRequireReceiver);
						}
	}
	
	void  destroyMessagePopupTransactions (){
				PopupManager.instance.clearMessages ();
	}
}
