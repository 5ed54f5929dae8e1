/*
 * Scene controller for the puzzles menu: it keeps a static instance, resets the shared popup flag,
 * starts the theme sound and fade on Start, and builds store popups under the canvas.
 */
using UnityEngine;

[System.Serializable]
public class PuzzlesMenuConfiguration : MonoBehaviour
{
	[System.NonSerialized]
	private static bool isPopupShown;
	[System.NonSerialized]
	public static PuzzlesMenuConfiguration instance;

	public GameObject CanvasObject;
	public GameObject StorePopup;
	public AudioSource buttonSound;
	
	public void Awake ()
	{
		// A later copy returns here and stays alive; only the first one becomes instance.
		if ( instance )
			return;
		
		instance = this;
	}
	
	public void Start ()
	{
		// Static, so it outlives the scene; it is reset each time the menu starts.
		isPopupShown = false;
		
		PlayThemeSound ();
		StartCoroutine(BlackFader.instance.fadeOut()); 
	}
	
	public static bool GetIsPopupShown()
	{
		return isPopupShown;
	}
	
	public static void SetIsPopupShown (bool isShown)
	{
		isPopupShown = isShown;
	}

	
	
	//UI 
	public void ShowStorePopup()
	{
		GameObject popup = (GameObject)Object.Instantiate(StorePopup);
		popup.transform.SetParent(CanvasObject.transform);
		popup.transform.position = new Vector3(CanvasObject.transform.position.x,CanvasObject.transform.position.y, CanvasObject.transform.position.z);
		popup.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
	}
	
	public void PlayButtonSound()
	{
		buttonSound.Play();
	}

	void PlayThemeSound()
	{
		// Needs an active object named ThemeSound with an AudioSource.
		GameObject.Find("ThemeSound").GetComponent<AudioSource>().Play();
	}
}
