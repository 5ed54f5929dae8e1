/*
 * Handles push-notification registration and forwards the device token to a data service. Awake
 * claims the static instance. localisationLoaded, sent by Localizer after its table is filled,
 * calls setupNotifications unless Configuration reports push as already set. When registration
 * succeeds, sendDataToServer runs as a coroutine and posts JSON describing the device.
 * Registration failures and incoming notifications are only printed.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Text;
using Prime31;

[Serializable]
public class PushNotificationOperations : MonoBehaviour {
	[NonSerialized]
	public static PushNotificationOperations instance;
    public virtual void Awake() {
        if (instance) {
            print("Only one instance of the PushNotificationOperations script in a scene is allowed");
        } else {
            instance = this;
        }
    }
	/// <summary>
	/// Runs via Localizer's SendMessage once strings exist.
	/// </summary>
	public virtual void localisationLoaded() {
		if (!Configuration.pushNotifSet()) {
			setupNotifications();
		}
	}
	public virtual void setupNotifications() {
	}
	public virtual void remoteRegistrationDidSucceed(string deviceToken) {
		print("(*)(*()*)(*remoteRegistrationDidSucceed with deviceToken: " + deviceToken);
		// Runs as a coroutine because the request spans frames.
		StartCoroutine(sendDataToServer(deviceToken));
	}
	public virtual void remoteRegistrationDidFail(string error) {
		print("()*)(*)*()*remoteRegistrationDidFail : " + error);
	}
	public virtual void remoteNotificationWasReceived(Hashtable notification) {
		print("()*)(*)(*()remoteNotificationWasReceived");
		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(notification);
		while (enumerator.MoveNext()) {
			DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
			print(entry.Key + " " + entry.Value);
		}
	}
	private IEnumerator sendDataToServer(string token) {
		string platform = "unknown";
		string udid = String.Empty;
		// Platforms other than iOS and Android keep "unknown".
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			platform = "iOS";
			udid = String.Empty;
		} else if (Application.platform == RuntimePlatform.Android) {
			platform = "Android";
			udid = String.Empty;
		}
		Hashtable table = new Hashtable {
			{
				"pnToken",
				UtilsEx.ConvertHexStringToBase64(token)
			},
			{
				"deviceType",
				SystemInfo.deviceModel
			},
			{
				"application",
				Configuration.BUNDLE_INDENTIFIER
			},
			{
				"osVersion",
				SystemInfo.operatingSystem
			},
			{
				"platform",
				platform
			},
			{
				"macAddress",
				String.Empty
			},
			{
				"deviceId",
				udid
			}
		};
		WWWForm form = new WWWForm();
        // Only the headers of the form are used. The body is the UTF-8 JSON of table, and giving
        // WWW post data makes it send a POST.
        var headers = form.headers;
        headers["Authorization"] = Configuration.FB_SERVICES_AUTORIZATION;
		WWW www = new WWW(Configuration.DATA_SERVICE_URL, Encoding.UTF8.GetBytes(Json.jsonEncode(table)), headers);
		print(www.url);
		// Suspends until the request completes or fails.
		yield return www;
		// A non-empty error means failure, which is printed and not retried.
		if (!String.IsNullOrEmpty(www.error)) {
			print("push" + www.error);
		} else {
			print("nqma error push " + www.text);
		}
		yield break;
	}
    public virtual void OnDestroy() {
    }
}
