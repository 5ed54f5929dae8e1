using System.Security.Cryptography;
using UnityEngine;

public class Cshp_Demo_OpenUDID : MonoBehaviour
{
	
	//Where the UI will be drawn
	Rect area = new Rect(10, 30, Screen.width, 50);

	// Use this for initialization
	void Start()
	{
		//I create this object to display info about the OpenUDID
		gameObject.AddComponent("GUIText");

		// guiText reaches the GUIText component added just above.
		guiText.text = "My iOS Device's Open UDID:   " + OpenUDID.GetUDID();
	}

	void OnGUI()
	{
		//these buttons was put here to make it easier
		//to demonstrate the OptOut feature on device.
		GUILayout.BeginArea(area);
		// Each button returns true only on the frame it is clicked, so the opt-out change and
		// readout run once per click.
		if(GUILayout.Button("Set Opt Out, then Get Value"))
		{
			OpenUDID.setOptOut(true);
			gameObject.guiText.text = "My iOS Device's Open UDID after opting out:   " + OpenUDID.value();
		}
		if(GUILayout.Button("Set Dont Opt Out, then Get Value"))
		{
			OpenUDID.setOptOut(false);
			gameObject.guiText.text = "My iOS Device's Open UDID after opting in:   " + OpenUDID.value();
		}
		GUILayout.EndArea();
	}
	
}
