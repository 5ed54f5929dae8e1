/*
 * Connects the game to the Android Facebook plugin. The first instance in a scene subscribes to
 * the plugin's session, login, dialog and reauthorization events in Awake, and OnDestroy removes
 * those handlers. When no session is valid, login stores a callback name and target, and the
 * session-opened or reauthorization handler later fires it through SendMessage. The first
 * successful session grants a one-time coin reward, shows a popup and posts to the wall. Login and
 * share-dialog completions are logged to Flurry as unique or per-session counts.
 */
using Boo.Lang.Runtime;
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FacebookOperations : MonoBehaviour
{
	/// <summary>
	/// Points to the first instance that wakes; later instances leave it unchanged.
	/// </summary>
	[NonSerialized]
	public static FacebookOperations instance;
	/// <summary>
	/// Holds the method name under "callback" and the GameObject under "callbackTarget" from the
	/// latest login that needed a real login. Nothing clears it, so every later session-opened or
	/// reauthorization event calls that same target again.
	/// </summary>
	private Hashtable loginCallback;
	private GameObject msgWindow;
	private GameObject msgRewardFbWindow;
	private bool reautorizeForPublishing;
	/// <summary>
	/// True while the reward popup is open, which blocks the reward branch;
	/// destroyMessageRewardFbPopup sets it back to false.
	/// </summary>
	private bool fbRewardMessageReceived;
	public virtual void Awake()
	{
		// Unity's object truth test, which is false when the field is null or the object has been
		// destroyed.
		if (!instance)
		{
			instance = this;
			reautorizeForPublishing = false;
			fbRewardMessageReceived = false;
			// Only the first instance subscribes; OnDestroy removes the same six handlers.
			FacebookManager.sessionOpenedEvent += new Action(sessionOpenedEvent);
			FacebookManager.loginFailedEvent += new Action<P31Error>(loginFailedEvent);
			FacebookManager.dialogCompletedWithUrlEvent += new Action<string>(dialogCompletedWithUrlEvent);
			FacebookManager.dialogFailedEvent += new Action<P31Error>(dialogFailedEvent);
			FacebookManager.reauthorizationSucceededEvent += new Action(reauthorizationSucceededEvent);
			FacebookManager.reauthorizationFailedEvent += new Action<P31Error>(reauthorizationFailedEvent);
			print("\t\t ========================================= <fb>  initialize");
			Facebook.instance.debugRequests = true;
			FacebookAndroid.init(true);
			// SUPPRESS_SSO makes the SDK log in through a web dialog instead of the installed
			// Facebook app.
			FacebookAndroid.setSessionLoginBehavior(FacebookSessionLoginBehavior.SUPPRESS_SSO);
		}
		else
		{
			print("Only one instance of the FacebookOperations script in a scene is allowed");
		}
	}

	public virtual void logout()
	{
		print("\t\t ========================================= <fb> logout");
		FacebookAndroid.logout();
	}

	/// <summary>
	/// callbackTarget must not be null, because its name is read for the log line before any check.
	/// The callback is sent with no argument.
	/// </summary>
	public virtual void login(string callback, GameObject callbackTarget)
	{
		print("\t\t ========================================= <fb> login(" + callback + ", " + callbackTarget.name + ") isLoggedIn(): " + isLoggedIn());
		if (!isLoggedIn())
		{
			Hashtable callbackInfo = new Hashtable();
			callbackInfo.Add("callback", callback);
			callbackInfo.Add("callbackTarget", callbackTarget);
			loginCallback = callbackInfo;
			FacebookAndroid.login();
		}
		else
		{
			// A session is already valid, so the callback fires at once and is not stored.
			// DontRequireReceiver ignores a target that lacks the method.
			callbackTarget.SendMessage(callback, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void loginFailedEvent(P31Error error)
	{
		print("\t\t ========================================= <fb> loginFailedEvent() " + error);
	}

	public virtual void sessionOpenedEvent()
	{
		print("\t\t ========================================= <fb> sessionOpenedEvent()");
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// The first login ever is counted under BY_UNIQUE and the unique flag is then saved; later
		// logins are counted under BY_SESSION. For example, the first login logs {BY_UNIQUE:
		// "Count"} and the second logs {BY_SESSION: "Count"}.
		if (!Configuration.flurryUnique(RuntimeServices.op_Addition(FlurryEvents.UNIQUE, FlurryEvents.FACEBOOK_LOGIN)))
		{
			dictionary[FlurryEvents.BY_UNIQUE] = "Count";
			Configuration.flurryUnique(RuntimeServices.op_Addition(FlurryEvents.UNIQUE, FlurryEvents.FACEBOOK_LOGIN), true);
		}
		else
		{
			dictionary[FlurryEvents.BY_SESSION] = "Count";
		}
		FlurryAnalytics.logEvent(FlurryEvents.FACEBOOK_LOGIN, dictionary, false);
		print("\t\t ========================================= <fb> 2 sessionOpenedEvent()");
		// The reward runs only when the saved flag and the in-memory flag are both false. For
		// example, 100 coins plus reward R gives 100 + R, and gotZoldForFBLogin(true) then stops
		// the reward on every later session.
		if (!Configuration.gotZoldForFBLogin() && !fbRewardMessageReceived)
		{
			fbRewardMessageReceived = true;
			Configuration.coins(Configuration.coins() + FreeZoldPopupScript.FACEBOOK_ZOLD_REWARD);
			// The popup manager is given the HUD camera before it shows the message.
			PopupManager.instance.hudCam = Utils.getCamera("HudCam");
			string message = Localizer.getString("bonusZoldFB", new string[]
			{
				FreeZoldPopupScript.FACEBOOK_ZOLD_REWARD.ToString()
			});
			// Passing "destroyMessageRewardFbPopup" and this object means that closing the popup
			// calls that method here.
			msgRewardFbWindow = PopupManager.instance.showMessage(message, "destroyMessageRewardFbPopup", base.gameObject, false);
			Configuration.gotZoldForFBLogin(true);
			postOnWall();
		}
		// The stored login callback fires whether or not the reward branch ran.
		if (loginCallback != null && loginCallback.ContainsKey("callbackTarget"))
		{
			object target = loginCallback["callbackTarget"];
			if (!(target is GameObject))
			{
				// Hashtable values come back as object, so Boo runtime coercion converts them when
				// they are not already the expected type.
				target = RuntimeServices.Coerce(target, typeof(GameObject));
			}
			GameObject callbackTarget = (GameObject)target;
			object callbackName = loginCallback["callback"];
			if (!(callbackName is string))
			{
				callbackName = RuntimeServices.Coerce(callbackName, typeof(string));
			}
			callbackTarget.SendMessage((string)callbackName, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Follows the same reward-then-callback steps as sessionOpenedEvent, so a session gained
	/// through reauthorization also grants the one-time reward and fires the stored callback.
	/// </summary>
	public virtual void reauthorizationSucceededEvent()
	{
		print("\t\t ========================================= <fb> reauthorizationSucceededEvent()");
		if (!Configuration.gotZoldForFBLogin() && !fbRewardMessageReceived)
		{
			fbRewardMessageReceived = true;
			Configuration.coins(Configuration.coins() + FreeZoldPopupScript.FACEBOOK_ZOLD_REWARD);
			PopupManager.instance.hudCam = Utils.getCamera("HudCam");
			string message = Localizer.getString("bonusZoldFB", new string[]
			{
				FreeZoldPopupScript.FACEBOOK_ZOLD_REWARD.ToString()
			});
			msgRewardFbWindow = PopupManager.instance.showMessage(message, "destroyMessageRewardFbPopup", base.gameObject, false);
			Configuration.gotZoldForFBLogin(true);
			postOnWall();
		}
		if (loginCallback != null && loginCallback.ContainsKey("callbackTarget"))
		{
			object target = loginCallback["callbackTarget"];
			if (!(target is GameObject))
			{
				target = RuntimeServices.Coerce(target, typeof(GameObject));
			}
			GameObject callbackTarget = (GameObject)target;
			object callbackName = loginCallback["callback"];
			if (!(callbackName is string))
			{
				callbackName = RuntimeServices.Coerce(callbackName, typeof(string));
			}
			callbackTarget.SendMessage((string)callbackName, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void reauthorizationFailedEvent(P31Error error)
	{
		print("<fb> reauthorizationFailedEvent() " + error);
	}

	public virtual void postOnWall()
	{
		print("<fb> postOnWall");
		// The build flag picks the localized message, store link and caption. Both branches post
		// the same title and share icon and report to completionHandler.
		if (Configuration.AMAZON_BUILD)
		{
			Facebook.instance.postMessageWithLinkAndLinkToImage(Localizer.getString("postFB_messageAmazon"), Configuration.AMAZON_LINK, "Brain Puzzle FREE", Configuration.FACEBOOK_SHARE_ICON, Localizer.getString("postFB_forAmazon"), new Action<string, object>(completionHandler));
		}
		else
		{
			print("<fb> 2 postOnWall");
			Facebook.instance.postMessageWithLinkAndLinkToImage(Localizer.getString("postFB_messageGoogle"), Configuration.GOOGLE_LINK, "Brain Puzzle FREE", Configuration.FACEBOOK_SHARE_ICON, Localizer.getString("postFB_forGoogle"), new Action<string, object>(completionHandler));
		}
	}

	public virtual void completionHandler(string error, object result)
	{
		print("IMA POST");
		// A non-null error means failure; otherwise the result object is dumped through
		// ResultLogger.
		if (error != null)
		{
			print(error);
		}
		else
		{
			ResultLogger.logObject(result);
		}
	}

	public virtual void destroyMessagePopupFacebook()
	{
		PopupManager.instance.removeMessage(msgWindow);
	}

	public virtual bool isLoggedIn()
	{
		return FacebookAndroid.isSessionValid();
	}

	/// <summary>
	/// Opens the plugin's "feed" dialog with the app id and the given link fields. The outcome
	/// arrives as dialogCompletedWithUrlEvent or dialogFailedEvent.
	/// </summary>
	public virtual void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		print("   ================= <fb> showPostMessageDialogWithOptions() " + link + " - " + linkName + " - " + linkToImage + " - " + caption);
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters["app_id"] = Configuration.FACEBOOK_ID;
		parameters["link"] = link;
		parameters["name"] = linkName;
		parameters["picture"] = linkToImage;
		parameters["caption"] = caption;
		FacebookAndroid.showDialog("feed", parameters);
	}

	/// <summary>
	/// Takes the same (error, result) shape as completionHandler, and on success replaces any open
	/// success popup with a new one.
	/// </summary>
	public virtual void successfullyPosted(string error, object result)
	{
		print("<fb> successfullyPosted");
		if (error != null)
		{
			print(error);
		}
		else
		{
			ResultLogger.logObject(result);
			// Removes the previous success popup first so that only one is on screen.
			if (msgWindow)
			{
				destroyMessagePopupFacebook();
			}
			PopupManager.instance.hudCam = Utils.getCamera("HudCam");
			string message = Localizer.getString("postFB_success");
			msgWindow = PopupManager.instance.showMessage(message, "destroyMessagePopupFacebook", base.gameObject, false);
		}
	}

	private void dialogCompletedWithUrlEvent(string url)
	{
		print("<fb> dialogCompletedWithUrlEvent");
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// Counts shares the same unique-or-per-session way as logins, under the share event key.
		if (!Configuration.flurryUnique(RuntimeServices.op_Addition(FlurryEvents.UNIQUE, FlurryEvents.FACEBOOK_SHARES)))
		{
			dictionary[FlurryEvents.BY_UNIQUE] = "Count";
			Configuration.flurryUnique(RuntimeServices.op_Addition(FlurryEvents.UNIQUE, FlurryEvents.FACEBOOK_SHARES), true);
		}
		else
		{
			dictionary[FlurryEvents.BY_SESSION] = "Count";
		}
		FlurryAnalytics.logEvent(FlurryEvents.FACEBOOK_SHARES, dictionary, false);
	}

	private void dialogFailedEvent(P31Error err)
	{
		print("\t\t =========================================  <fb> dialogFailedEvent(" + err + ")");
	}

	public virtual void destroyMessageRewardFbPopup()
	{
		PopupManager.instance.removeMessage(msgRewardFbWindow);
		// Reopens the reward branch in memory, but once gotZoldForFBLogin is saved as true it
		// still blocks a second reward.
		fbRewardMessageReceived = false;
	}

	public virtual void OnDestroy()
	{
		// Each removal matches a subscription in Awake, so the static events stop calling this
		// object once it is destroyed.
		FacebookManager.sessionOpenedEvent -= new Action(sessionOpenedEvent);
		FacebookManager.loginFailedEvent -= new Action<P31Error>(loginFailedEvent);
		FacebookManager.dialogCompletedWithUrlEvent -= new Action<string>(dialogCompletedWithUrlEvent);
		FacebookManager.dialogFailedEvent -= new Action<P31Error>(dialogFailedEvent);
		FacebookManager.reauthorizationSucceededEvent -= new Action(reauthorizationSucceededEvent);
		FacebookManager.reauthorizationFailedEvent -= new Action<P31Error>(reauthorizationFailedEvent);
	}

	public virtual void Main()
	{}
}
