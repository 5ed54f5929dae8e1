/*
 * Ad-provider component whose Awake claims the static instance for the first copy and then calls
 * addLocationsToCollection. Most hooks are empty virtual methods. closeMessage clears
 * PopupManager's messages, getAdState reports ERROR_INITIALIZE and showAd returns false.
 */
using System;
using UnityEngine;
using Prime31;

[Serializable]
public class NativeXOperations : MonoBehaviour {
	[NonSerialized]
	public static NativeXOperations instance;
	private bool initialized;
	public void Awake() {
		// Later copies return at once, without touching instance or collecting locations.
		if (instance) {
			return;
		}
		instance = this;
		addLocationsToCollection();
	}
	public virtual void initializeAds() {
	}
	public virtual void actionTaken() {
	}
	public virtual void didSDKInititialize(bool obj) {
	}
	public virtual void didAdLoad(string obj) {
	}
	public virtual void closeMessage() {
		PopupManager.instance.clearMessages();
	}
	public virtual void actionFailed(string obj) {
	}
	public virtual void actionComplete(string obj) {
	}
	public virtual AD_STATE getAdState() {
		return AD_STATE.ERROR_INITIALIZE;
	}
	public virtual bool showAd() {
		return false;
	}
	private void addLocationsToCollection() {
	}
	private void fetchAdForEachLocation() {
	}
	private void sessionIdEvent(string info) {
		print("Session ID info: " + info);
	}
	public virtual void OnDestroy() {
	}
}
