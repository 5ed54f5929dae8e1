using UnityEngine;


/// <summary>
/// Component that only carries an index; it holds no behaviour of its own, so other scripts read or
/// set the value.
/// </summary>
[System.Serializable]
public class ObjectLeapObjBehavior : MonoBehaviour
{
	// Editor exposed definitions -------------------------------------------------------------------


	// Public/protected definitions -----------------------------------------------------------------

	public int index;

	// Private definitions --------------------------------------------------------------------------


	// Initialization -------------------------------------------------------------------------------


	public ObjectLeapObjBehavior() : base()
	{
		// Starts at -1 so an object whose index was never assigned can be told apart from the
		// first valid slot at 0.
		index = -1;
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
