/*
 * Builds a lookup from sprite name to Sprite out of the list set on the component, so other code
 * can find icons by name through the shared instance.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class NewGameIcons : MonoBehaviour {
	public Sprite[] ICONS_LIST;
	public Hashtable ICONS;
	[System.NonSerialized]
	public static NewGameIcons instance;

	public NewGameIcons () {
		ICONS = new Hashtable();
	}

	/// <summary>
	/// A second instance only logs and keeps an empty table; sprites sharing a name overwrite
	/// earlier ones, and each list entry must be non-null.
	/// </summary>
	public virtual void Awake () {
		if(instance)
			print ("Only one instance of the GameIcons script in a scene is allowed");
		else {
			instance = this;
			Sprite icon = null;
			for(int i = 0; i < ICONS_LIST.Length; i++) {
				icon = ICONS_LIST[i];
				ICONS[icon.name] = icon;
			}
		}
	}

	public virtual void Main () {
	}
}
