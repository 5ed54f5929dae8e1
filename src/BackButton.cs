/*
 * Each frame, pressing Escape while no puzzles-menu popup is shown starts loading the NewMainMenu
 * scene asynchronously.
 */
using Boo.Lang;
using System;
using UnityEngine;


[Serializable]
public class BackButton : MonoBehaviour
{
	
	public virtual void BackToMenu ()
	{
		Application.LoadLevelAsync("NewMainMenu");
	}
	
	public virtual void Update ()
	{ 
		if (Input.GetKeyDown(KeyCode.Escape) && !PuzzlesMenuConfiguration.GetIsPopupShown())
		{
			BackToMenu();
		}
	}
}
