using UnityEngine;


/// <summary>
/// Empty MonoBehaviour with no fields or methods; attaching it adds no behaviour to an object.
/// </summary>
[System.Serializable]
public class LevelsData : MonoBehaviour
{
	// Editor exposed definitions -------------------------------------------------------------------


	// Public/protected definitions -----------------------------------------------------------------


	// Private definitions --------------------------------------------------------------------------


	// Initialization -------------------------------------------------------------------------------


	public LevelsData() : base()
	{
		// There is no state here for the constructor to set up.
		return;
	}

	// Interface defintitions -----------------------------------------------------------------------


	// Core methods -------------------------------------------------------------------------------


	// Update methods =============================================================================


	// Collision methods ==========================------------=================================


	// Event methods ==========================------------=================================


	// Display/Draw related methods ===================------------==========================


	// Misc. methods ==========================------------=================================
}
