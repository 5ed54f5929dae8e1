/*
 * Radio-style group. Start registers every button with the HUD camera and tags each press with the
 * button's id. onButtonPressed deselects all buttons, selects the one whose id matches and
 * remembers it for selectedId.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SelectableButtonsController : MonoBehaviour 
{
	public Camera hudCam;
	public GameObject[] selectableButtons;	
	string currentSelectedId;
	
	public void Start()
	{
		foreach(GameObject btnGo in selectableButtons)
		{
			SelectableButton btn = (SelectableButton)btnGo.GetComponent("SelectableButton");
			InteractionUtils.addObject(btnGo, "onButtonPressed", gameObject, hudCam, 
			        new Hashtable{{"buttonId", btn.id}});
			
			// If several buttons are default-selected, the last one in the array becomes
			// currentSelectedId; with none, it stays null until a press.
			if(btn.defaultSelected)
				currentSelectedId = btn.id;
		}
	}
	
	public string selectedId()
	{
		return currentSelectedId;
	}
	
	void onButtonPressed(Hashtable hash)
	{
		foreach(GameObject btnGo in selectableButtons)
		{
			SelectableButton btn = (SelectableButton)btnGo.GetComponent("SelectableButton");
			btn.select(false);
			
			if(object.Equals(hash["buttonId"], btn.id))
			{
				audio.Play();
				btn.select(true);
				currentSelectedId = btn.id;
			}
		}
	}
	
	GameObject getButtonById(string id)
	{
		// Returns the last button whose id matches, or null if none does.
		GameObject selectedBtn=null;
		
		foreach(GameObject btnGo in selectableButtons)
		{
			SelectableButton btn = (SelectableButton)btnGo.GetComponent("SelectableButton");
			if(id==btn.id)
				selectedBtn=btnGo;
		}
		
		return selectedBtn;
	}
	
	public void OnDestroy()
	{
		foreach(GameObject btnGo in selectableButtons)
			InteractionUtils.removeObject(btnGo);
	}

}
