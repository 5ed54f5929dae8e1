/*
 * Runs a paged help popup. Start localizes the labels, builds the page texts and shows the first
 * page. The arrow handlers step a shared page index within bounds, and switchPage redraws the text
 * and the arrow visibility from that index, so switchPage must only run after pageStrings is
 * filled. Feedback opens an email composer prefilled with device and version details, and restore
 * asks StoreKitOperations to restore transactions. Escape or close destroys the popup and clears
 * the main menu's popup flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class HelpPrefab : MonoBehaviour {
    public Text HelpLabel;
    public Text DescriptionText;
    public GameObject LeftArrow;
    public GameObject RightArrow;
    public GameObject Feeback;
    public GameObject Restore;
    public Text FeedbackText;
    public Text RestoreText;
    public AudioSource buttonSound;

    /// <summary>
    /// Set to pageStrings.Length in Start; page starts at 0, and the guards in nextPage and
    /// previousPage keep it between 0 and maxPages - 1.
    /// </summary>
    private int maxPages;
    private int page;
    public string[] pageStrings;

    public virtual void Start() {
        HelpLabel.font = FontLocalizer.getFont(FontType.Special);
        HelpLabel.text = Localizer.getString("helpTitle");
        FeedbackText.font = FontLocalizer.getFont(FontType.Special);
        FeedbackText.text = Localizer.getString("helpPopup_feedbackBtnLabel");
        RestoreText.font = FontLocalizer.getFont(FontType.Special);
        RestoreText.text = Localizer.getString("helpPopup_restoreBtnLabel");
        pageStrings = new String[]{
            Localizer.getString("helpPage1"),
            Localizer.getString("helpPage2"),
            Localizer.getString("helpPage3", new String[]{Configuration.APP_VERSION})
        };
        maxPages = pageStrings.Length;
        // page is still 0 here, so the first page shows with the left arrow hidden.
        switchPage();
        Restore.active = false;
    }

    public virtual void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) onCloseClick();
    }

    public virtual void switchPage() {
        DescriptionText.font = FontLocalizer.getFont(FontType.Normal);
        DescriptionText.text = pageStrings[page];
        // Carriage returns and newlines become spaces, so each page renders as one flowing
        // paragraph.
        DescriptionText.text = DescriptionText.text.Replace("\r", " ").Replace("\n", " ");
        if (page == 0) {
            LeftArrow.active = false;
        } else {
            LeftArrow.active = true;
        }
        // With three pages, page 2 hides the right arrow; with only one page, both arrows are
        // hidden.
        if (page == maxPages - 1) {
            RightArrow.active = false;
        } else {
            RightArrow.active = true;
        }

    }
    public virtual void nextPage() {
        if (page < maxPages - 1) {
            page++;
            switchPage();
        }
    }

    public virtual void previousPage() {
        if (page > 0) {
            page--;
            switchPage();
        }
    }

    public virtual void nextPageHandler() {
        // Checked before nextPage changes the page, so the sound plays only when a move is
        // actually possible.
        if (RightArrow.active == true) buttonSound.Play();
        nextPage();
    }

    public virtual void prevPageHandler() {
        if (LeftArrow.active == true) buttonSound.Play();
        previousPage();
    }

    public virtual void feedbackHandler() {
        buttonSound.Play();
        EtceteraAndroid.showEmailComposer("support@fairystudio.example", Configuration.APP_NAME + " Feedback", "\n\n\n\n\n\n" + "===== Please don't remove this! =====" + "\n" + "Device: " + SystemInfo.deviceModel + "\n" + "Android version: " + SystemInfo.operatingSystem + "\n" + "App version: " + Configuration.APP_VERSION + "\n" + "==============================", false);
    }

    public virtual void restoreHandler() {
        buttonSound.Play();
        // Passes the name "purchaseFinished" together with this popup's GameObject to the restore
        // call.
        StoreKitOperations.instance.restoreTransactions("purchaseFinished", this.gameObject);
    }

    public virtual void onCloseClick() {
        GameObject.Destroy(this.gameObject);
        // Reset on every close path, including the Escape key in Update.
        MainMenuButtonScript.Instance.isPopupActive = false;
    }
}
