/*
 * Reports every collision of its object to the SlideMeOutGameplay script through that script's
 * collided flag, and holds latch and prevPosition as public state for other scripts, with latch
 * read by SlideExitCollider.
 */
using UnityEngine;


[System.Serializable]
public class SlideCubeScript : MonoBehaviour
{
	// Editor exposed definitions -------------------------------------------------------------------


	// Public/protected definitions -----------------------------------------------------------------

	public Vector3 prevPosition;

	public SlideMeOutGameplay mainScript;

	public bool latch;

	// Private definitions --------------------------------------------------------------------------


	// Initialization -------------------------------------------------------------------------------


	public SlideCubeScript() : base()
	{
		prevPosition = Vector3.zero;
		return;
	}

	// Interface defintitions -----------------------------------------------------------------------


	// Core methods -------------------------------------------------------------------------------


	// Update methods =============================================================================


	// Collision methods ==========================------------=================================


	public virtual void OnCollisionEnter(Collision col)
	{
		// Set on any collision regardless of what was hit; nothing here clears it.
		mainScript.collided = true;
	}


	// Event methods ==========================------------=================================


	// Display/Draw related methods ===================------------==========================


	// Misc. methods ==========================------------=================================
}
