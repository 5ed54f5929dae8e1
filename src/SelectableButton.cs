/*
 * Two-state button that shows either normalState or selectedState, starting from defaultSelected
 * in Awake. With disableButton set, the whole state objects and their children are activated or
 * deactivated; otherwise only the two objects' own renderers are toggled and both stay active.
 */
using UnityEngine;

[System.Serializable]
public class SelectableButton : MonoBehaviour 
{
	public GameObject normalState;
	public GameObject selectedState;
	public string id;
	public bool defaultSelected;
	public bool disableButton;
	private bool selected;
	
	public void Awake()
	{
		select(defaultSelected);
	}
	
	public void select(bool status)
	{
		selected = status;
		if(selected)
		{
			if(disableButton)
			{
				normalState.active = false;
				normalState.SetActiveRecursively(false);
				selectedState.active = true;
				selectedState.SetActiveRecursively(true);
			}
			else
			{
				normalState.renderer.enabled = false;
				selectedState.renderer.enabled = true;
			}
		}
		else
		{
			if(disableButton)
			{
				normalState.active = true;
				normalState.SetActiveRecursively(true);
				selectedState.active = false;
				selectedState.SetActiveRecursively(false);
			}
			else
			{
				normalState.renderer.enabled = true;
				selectedState.renderer.enabled = false;
			}
		}
	}
	
	public bool isSelected()
	{
		return selected;
	}
}
