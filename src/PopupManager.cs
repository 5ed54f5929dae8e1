/*
 * Scene-wide singleton that creates, stacks and removes popup windows. Each show method writes its
 * settings onto the prefab's component and then instantiates the prefab, so the clone already
 * holds those values when its own Awake runs. The clone is added to messageWindows and popupActive
 * is raised. The pause, store, free and share popups always clear existing popups first. The
 * message, yes/no and puzzle-info variants clear only on request, and the two end-game variants
 * never clear. removeMessage and clearMessages destroy windows and lower the flag.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PopupManager : MonoBehaviour 
{
	/// <summary>
	/// Depth of the first popup; each later one goes 2 units lower along z. For example, with one
	/// window open the next goes to -4 - 1*2 = -6.
	/// </summary>
	private float Z_ORDER = -4;
	
	//static
	[System.NonSerialized]
	public static PopupManager instance;
	
	private bool popupActive;
	public GameObject messagePrefab;
	public GameObject messageYesNoPrefab;
	public GameObject storePopupPrefab;
	public GameObject puzzleInfoPopupPrefab;
	public GameObject pausePopupPrefab;
	public GameObject freeZoldPrefab;
	public GameObject sharePopupPrefab;
	public GameObject endGamePopupPrefab;
	public GameObject endGamePopupSlidePrefab;
	public Camera hudCam;

	private List<GameObject> messageWindows = new List<GameObject>();
	
	public void Awake()
	{
		// A second manager only logs a warning and leaves the first one as instance.
		if(instance)
			print("Only one instance of the PopUpManager script in a scene is allowed");
		else
			instance = this;
	}
	
	/// <summary>
	/// Reads the flag through the static instance, so a manager must have run Awake first.
	/// </summary>
	public static bool isPopupActive()
	{
		return instance.popupActive;
	}
	
	public GameObject showMessage(string message, string okCallback, GameObject callbackTarget, bool clearPopups)
	{
		if(clearPopups)
			clearMessages();
		
		// These writes change the prefab itself, so the values stay there until the next call
		// overwrites them.
		MessagePopup msg = (MessagePopup)messagePrefab.GetComponent("MessagePopup");
		msg.message = message;
		msg.okCallback = okCallback;
		msg.callbackTarget = callbackTarget;
		
		// The z value uses the count from before this window is added.
		GameObject msgWindow = (GameObject)GameObject.Instantiate(messagePrefab, new Vector3(0, 0, Z_ORDER-messageWindows.Count*2), Quaternion.identity);
		messageWindows.Add(msgWindow);
		
		popupActive = true;
		
		return msgWindow;		
	}
	
	public GameObject showYesNoMessage(string message, string yesCallback, string noCallback, GameObject callbackTarget, bool clearPopups)
	{
		if(clearPopups)
			clearMessages();
		
		YesNoPopup msg = (YesNoPopup)messageYesNoPrefab.GetComponent("YesNoPopup");
		msg.message = message;
		msg.yesCallback = yesCallback;
		msg.noCallback = noCallback;
		msg.callbackTarget = callbackTarget;
	
		GameObject msgWindow = (GameObject)GameObject.Instantiate(messageYesNoPrefab, new Vector3(0, 0, Z_ORDER-messageWindows.Count*2), Quaternion.identity);
		messageWindows.Add(msgWindow);
		
		popupActive = true;
		
		return msgWindow;
	}

	public void showPausePopup(string puzzleId)
	{
		clearMessages();
		
		var msg = (PausePopupScript)pausePopupPrefab.GetComponent("PausePopupScript");
		msg.puzzleId = puzzleId;
		
		GameObject msgWindow = (GameObject)GameObject.Instantiate(pausePopupPrefab, new Vector3(0, 0, Z_ORDER-messageWindows.Count*2), Quaternion.identity);
		messageWindows.Add(msgWindow);
		
		popupActive = true;
	}

	public void showStorePopup()
	{
		clearMessages();
		
		var msg = (StorePopupScript)storePopupPrefab.GetComponent("StorePopupScript");
		msg.hudCam = hudCam;

		GameObject msgWindow = (GameObject)GameObject.Instantiate(storePopupPrefab, new Vector3(0, 0, Z_ORDER - messageWindows.Count * 2), Quaternion.identity);
		messageWindows.Add(msgWindow);
		
		popupActive = true;
	}

	public void showPuzzleInfoPopup(string puzzleId, bool inGame, bool clearPopups)
	{
		if(clearPopups)
			clearMessages();
		
		var msg = (PuzzleInfoPopup)puzzleInfoPopupPrefab.GetComponent("PuzzleInfoPopup");
		msg.hudCam = hudCam;
		msg.puzzleId = puzzleId;
		msg.inGamePopup = inGame;
		
		GameObject msgWindow = (GameObject)GameObject.Instantiate(puzzleInfoPopupPrefab, new Vector3(0, 0, Z_ORDER-messageWindows.Count*2), Quaternion.identity);
		messageWindows.Add(msgWindow);
		
		popupActive = true;
	}

	public void showFreeZoldPopup()
	{
		clearMessages();
		
		// No settings are passed, so the prefab is used as is.
		GameObject msgWindow = (GameObject)GameObject.Instantiate(freeZoldPrefab, new Vector3(0, 0, Z_ORDER-messageWindows.Count*2), Quaternion.identity);
		messageWindows.Add(msgWindow);
		
		popupActive = true;
	}
	
	public void showSharePopup()
	{
		clearMessages();
		
		var msg = (SharePopupScript)sharePopupPrefab.GetComponent("SharePopupScript");
		msg.cam = hudCam;
		GameObject msgWindow = (GameObject)GameObject.Instantiate(sharePopupPrefab, new Vector3(0, 0, Z_ORDER-messageWindows.Count*2), Quaternion.identity);
		messageWindows.Add(msgWindow);
		
		popupActive = true;
	}

	public void showEndGamePopup(string puzzleId, EndGamePopupType type, int result)
	{
		// Stacks on top of any open popups instead of clearing them.
		var msg = (EndGamePopup)endGamePopupPrefab.GetComponent("EndGamePopup");
		msg.puzzleId = puzzleId;
		msg.result = result;
		msg.endGamePopupType = type;
		
		GameObject msgWindow = (GameObject)GameObject.Instantiate(endGamePopupPrefab, new Vector3(0, 0, Z_ORDER-messageWindows.Count*2), Quaternion.identity);
		messageWindows.Add(msgWindow);
		
		popupActive = true;
	}
	public void showSlideEndGamePopup(EndGamePopupType type, int result)
	{
		EndGamePopupSlide msg = (EndGamePopupSlide)endGamePopupSlidePrefab.GetComponent("EndGamePopupSlide");
		msg.result = result;
		msg.endGamePopupType = type;
		
		GameObject msgWindow = (GameObject)GameObject.Instantiate(endGamePopupSlidePrefab, new Vector3(0, 0, Z_ORDER-messageWindows.Count*2), Quaternion.identity);
		messageWindows.Add(msgWindow);
		
		popupActive = true;
	}
	
	/// <summary>
	/// Destroys and removes only the first matching entry; an object not in the list changes
	/// nothing except the flag check. popupActive turns false only when the list ends up empty.
	/// </summary>
	public void removeMessage(GameObject go)
	{
		for(int i=0; i<messageWindows.Count; i++)
		{
			GameObject window = messageWindows[i];
			if(window==go)
			{
				Destroy(window);
				messageWindows.RemoveAt(i);
				break;
			}
		}
				
		if(messageWindows.Count==0)
			popupActive = false;
	}
	
	public void clearMessages()
	{
		// Lowers the flag, destroys every tracked window and empties the list. Destroy takes
		// effect at the end of the frame, so the windows still exist for the rest of this frame.
		popupActive = false;
		for(int i=0; i<messageWindows.Count; i++)
		{
			GameObject window = messageWindows[i];
			Destroy(window);
		}	
		messageWindows.Clear();
	}
}
