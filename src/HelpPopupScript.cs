/*
 * Runs a paged help popup. Awake localizes the title and button labels, builds the page texts and
 * shows the first page. It then registers the close, next, previous and feedback buttons with
 * InteractionUtils, naming handler methods that are looked up by string on this object. The page
 * index is shared by switchPage, nextPage and previousPage, which redraw the text and hide any
 * arrow with no page beyond it. Escape clears pending messages and closes the popup, and OnDestroy
 * unregisters the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HelpPopupScript : MonoBehaviour
{
	  // ref to camera
    public Camera cam;
    /// <summary>
    /// Page texts built once in Awake; their count fixes maxPages, and page indexes into them,
    /// staying within 0..maxPages-1.
    /// </summary>
    private String[] pageStrings;

    public GameObject nextButton;
    public GameObject prevButton;
    public GameObject closeButton;
    public GameObject feedBackButton;
    public TextMesh contentText;
    public TextMesh helpTitleText;
    public GameObject restoreButton;
    public TextMesh restoreBtnLabel;
    public TextMesh feedbackBtnLabel;

    private int maxPages;
    /// <summary>
    /// Starts at 0, so the first page is the one shown after Awake.
    /// </summary>
    private int page;
	
	public virtual void Awake()
	{
		helpTitleText.font = FontLocalizer.getFont(FontType.Special);
        helpTitleText.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
        helpTitleText.text = Localizer.getString("helpTitle");
        restoreBtnLabel.font = FontLocalizer.getFont(FontType.Special);
        restoreBtnLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
        restoreBtnLabel.text = Localizer.getString("helpPopup_restoreBtnLabel");
        feedbackBtnLabel.font = FontLocalizer.getFont(FontType.Special);
        feedbackBtnLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
        feedbackBtnLabel.text = Localizer.getString("helpPopup_feedbackBtnLabel");
        // The third page's localized string receives the app version as an argument.
        pageStrings = new String[] { Localizer.getString("helpPage1"), Localizer.getString("helpPage2"), Localizer.getString("helpPage3", new String[] { Configuration.APP_VERSION }) };
        maxPages = pageStrings.Length;
        // Must come after pageStrings is filled, since switchPage indexes into it; with page still
        // 0, the previous arrow starts hidden.
        switchPage();
        // Handlers are given by name as strings, so renaming closePopup or the page handlers
        // breaks the buttons without a compile error.
        InteractionUtils.addObject(closeButton, "closePopup", this.gameObject, cam);
        InteractionUtils.addObject(nextButton, "nextPageHandler", this.gameObject, cam);
        InteractionUtils.addObject(prevButton, "prevPageHandler", this.gameObject, cam);
        InteractionUtils.addObject(feedBackButton, "feedbackHandler", this.gameObject, cam);
        // The restore button is hidden here and not registered, so restoreHandler is not tied to a
        // click anywhere in this code.
        restoreButton.SetActiveRecursively(false);
        restoreButton.active = false;
	}

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PopupManager.instance.clearMessages();
            closePopup();
        }
    }

    /// <summary>
    /// Redraws the current page and shows only arrows that lead somewhere: with three pages, page 0
    /// hides previous, page 2 hides next, and page 1 shows both; with a single page both are
    /// hidden.
    /// </summary>
    public virtual void switchPage()
    {
        contentText.font = FontLocalizer.getFont(FontType.Normal);
        contentText.renderer.material = FontLocalizer.getFontColor(FontType.Normal, FontColor.White);
        contentText.text = pageStrings[page];
        if (page == 0)
        {
            prevButton.renderer.enabled = false;
        }
        else
        {
            prevButton.renderer.enabled = true;
        }
        if (page == (maxPages - 1))
        {
            nextButton.renderer.enabled = false;
        }
        else
        {
            nextButton.renderer.enabled = true;
        }
    }

    /// <summary>
    /// Does nothing on the last page, so page never passes maxPages - 1.
    /// </summary>
    public virtual void nextPage()
    {
        if (page < (maxPages - 1))
        {
            page++;
            switchPage();
        }
    }

    public virtual void previousPage()
    {
        
        // The guard keeps page from dropping below 0.
        if (page > 0)
        {
            page = (page - 1);
            switchPage();
        }
    }

    private void closePopup()
    {
        // Destroying the object also triggers OnDestroy, which unregisters all five buttons,
        // closeButton included.
        InteractionUtils.removeObject(closeButton);
        UnityEngine.Object.Destroy(this.gameObject);
    }

    private void nextPageHandler()
    {
        // The click sound plays only while the arrow is visible; a click on a hidden arrow still
        // reaches nextPage, whose bound check makes it do nothing.
        if (nextButton.transform.renderer.enabled)
        {
            nextButton.audio.Play();
        }
        nextPage();
    }

    private void prevPageHandler()
    {
        if (prevButton.transform.renderer.enabled)
        {
            prevButton.audio.Play();
        }
        previousPage();
    }

    /// <summary>
    /// Opens an email composer whose subject carries the app name and whose body leaves blank lines
    /// for the message above a block listing device model, OS and app version.
    /// </summary>
    private void feedbackHandler()
    {
        feedBackButton.audio.Play();
		Prime31.EtceteraAndroid.showEmailComposer("support@helpdesk.example", Configuration.APP_NAME+" Feedback", 
                                                       "\n\n\n\n\n\n"
							+"===== Please don't remove this! =====\n"
							+"Device: "+SystemInfo.deviceModel+"\n"
							+"Android version: "+SystemInfo.operatingSystem+"\n"
							+"App version: "+Configuration.APP_VERSION+"\n"
							+"==============================", false);
    }

    /// <summary>
    /// The first call stores the unique flag and tags the event as unique; later calls tag it per
    /// session. The subscription web page then opens.
    /// </summary>
    private void subscribeHandler()
    {
        Dictionary<String, String> eventParams = new Dictionary<String, String>();
        if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SUBSCRIBE_FORM))
        {
            eventParams[FlurryEvents.BY_UNIQUE] = "Count";
            Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.SUBSCRIBE_FORM, true);
        }
        else
        {
            eventParams[FlurryEvents.BY_SESSION] = "Count";
        }
        Prime31.FlurryAnalytics.logEvent(FlurryEvents.SUBSCRIBE_FORM, eventParams, false);
        Prime31.EtceteraAndroid.showCustomWebView("http://www.subscriptions.example/subscribe/mobile/ios/brain-puzzle/", true, false);
    }


    public virtual void restoreHandler()
    {
        
       restoreButton.audio.Play();
       // Passes the callback name and this object so the restore result comes back through
       // purchaseFinished.
       StoreKitOperations.instance.restoreTransactions("purchaseFinished", gameObject);
	}

    public virtual void purchaseFinished()
    {
        print("purchases restored");
    }

    public virtual void OnDestroy()
    {
        InteractionUtils.removeObject(closeButton);
        InteractionUtils.removeObject(nextButton);
        InteractionUtils.removeObject(prevButton);
        InteractionUtils.removeObject(feedBackButton);
        InteractionUtils.removeObject(restoreButton);
    }
}
