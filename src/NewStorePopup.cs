/*
 * Drives the coin store popup: it localizes its labels, shows the coin balance, tracks which pack
 * option is selected, and starts a purchase for the selected pack. Selection is kept in
 * OptionSelected and mirrored by swapping sprites on the option's children. The popup flags itself
 * as shown on start and clears that flag when closed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class NewStorePopup : MonoBehaviour {
	private string PACK_ID = "pack";
	public Sprite SELECTED_IMAGE_SPRITE;
	public Sprite DESELECTED_IMAGE_SPRITE;
	public Text StoreTitle;
	public Text BuyText;
	public List<GameObject> CoinOptions;
	public List<bool> OptionSelected;
	public Text CurrentZold;
	private int oldCoins;
	private bool clicked = false;

	public virtual void Start () {
		StoreTitle.font=FontLocalizer.getFont(FontType.Special);
		StoreTitle.text=Localizer.getString("storePopup_label");
		BuyText.font=FontLocalizer.getFont(FontType.Special);
		BuyText.text=Localizer.getString("storePopup_buyButton");
		CurrentZold.font=FontLocalizer.getFont(FontType.Special);
		CurrentZold.text=Configuration.coins().ToString()+" "+"ZOLD";
		oldCoins = Configuration.coins();
		// Uses the private overload, so index 1 (the second option) is marked selected.
		SelectPack(1, true);
		PuzzlesMenuConfiguration.SetIsPopupShown(true);
	}

	public virtual void Update () {
		// Compares against the balance read in Start and rewrites the label whenever they differ.
		if(oldCoins != Configuration.coins())
			CurrentZold.text=Configuration.coins().ToString()+" "+"ZOLD";
		if(Input.GetKeyDown(KeyCode.Escape)==true)
			onClosePressed();
	}

	/// <summary>
	/// pack is 1-based; tapping an already selected pack buys it, otherwise that option is selected
	/// and every other option is deselected.
	/// </summary>
	public virtual void SelectPack (int pack) {
		print(("packSelected: " + pack));
		if(OptionSelected[(pack-1)]==true) {
			onBuyPressed();
		} else {
			for(int i = 0; (i < OptionSelected.Count); i++) {
				if(i == (pack-1)) {
					SelectPack(i, true);
				} else {
					SelectPack(i, false);
				}
			}
		}
	}

	public virtual void onBuyPressed () {
		if(clicked == false) {
			PuzzlesMenuConfiguration.instance.PlayButtonSound();
			clicked = true;
			// In the editor 1000 coins are added directly on each buy press.
			if(Application.isEditor == true)
				Configuration.coins((Configuration.coins() + 1000));
			for(int i = 0; (i < OptionSelected.Count); i = (i + 1)) {
				if(OptionSelected[i]==true) {
					// Product ids are built from the 0-based index plus one, so index 0 becomes
					// pack1.
					StoreKitOperations.instance.buyProduct((PACK_ID + (i + 1)), 1, null, null);
				}
			}
			// Further buy presses are ignored until fifteen seconds have passed.
			StartCoroutine(setClickedFalse());
		}
	}

	private IEnumerator setClickedFalse () {
		yield return new WaitForSeconds(15);
		clicked = false;
	}

	public virtual void onClosePressed () {
		PuzzlesMenuConfiguration.instance.PlayButtonSound();
		PuzzlesMenuConfiguration.SetIsPopupShown(false);
		Destroy(gameObject);
	}

	private void SelectPack (int packIndex, bool isSelected) {
		OptionSelected[packIndex]=isSelected;
		print(("selected: " + OptionSelected[packIndex]));
		Transform t = CoinOptions[packIndex].transform.GetChild(0);
		for(int c = 0; (c < t.childCount); c = (c + 1)) {
			if(isSelected==true) {
				t.GetChild(c).GetComponent<Image>().sprite = SELECTED_IMAGE_SPRITE;
			} else {
				t.GetChild(c).GetComponent<Image>().sprite = DESELECTED_IMAGE_SPRITE;
			}
		}
	}

	public virtual void Main () {
	}
}
