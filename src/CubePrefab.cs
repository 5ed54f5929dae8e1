using UnityEngine;


/// <summary>
/// Component that holds a reference to a child object for other scripts; it defines no behaviour of
/// its own.
/// </summary>
[System.Serializable]
public class CubePrefab : MonoBehaviour
{
	// Editor exposed definitions -------------------------------------------------------------------


	// Public/protected definitions -----------------------------------------------------------------

	public GameObject child;

	// Private definitions --------------------------------------------------------------------------


	// Initialization -------------------------------------------------------------------------------


	public CubePrefab() : base()
	{
		// The constructor does no setup; the child reference is set in the inspector.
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
