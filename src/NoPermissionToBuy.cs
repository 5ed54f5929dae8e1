/*
 * Shows a localized no-permission message and destroys itself when Escape is pressed or ClosePopup
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class NoPermissionToBuy : MonoBehaviour {
	public Text NoPermissionText;

	public virtual void Start () {
		NoPermissionText.text=Localizer.getString("youHaveNoPermission");
	}

	public virtual void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)==true) {
			ClosePopup();
		}
	}

	public virtual void ClosePopup () {
		Destroy(gameObject);
	}

	public virtual void Main () {
	}
}
