/*
 * Watches a trigger volume and, when an object whose SlideCubeScript has latch set enters, starts
 * the gameplay script's onEndPuzzle coroutine.
 */
using UnityEngine;


[System.Serializable]
public class SlideExitCollider : MonoBehaviour
{
	// Editor exposed definitions -------------------------------------------------------------------


	// Public/protected definitions -----------------------------------------------------------------

	public SlideMeOutGameplay mainScript;

	// Private definitions --------------------------------------------------------------------------


	// Initialization -------------------------------------------------------------------------------


	public SlideExitCollider() : base()
	{
		return;
	}

	// Interface defintitions -----------------------------------------------------------------------


	// Core methods -------------------------------------------------------------------------------


	// Update methods =============================================================================


	// Collision methods ==========================------------=================================


	public virtual void OnTriggerEnter(Collider other)
	{
		// The entering collider is expected to carry a SlideCubeScript; its latch decides whether
		// onEndPuzzle starts.
		SlideCubeScript script = (SlideCubeScript)other.GetComponent(typeof(SlideCubeScript));
		if (script.latch)
		{
			// The coroutine runs on this component, so Unity stops it if this object is
			// deactivated or destroyed.
			StartCoroutine(mainScript.onEndPuzzle());
		}
	}


	// Event methods ==========================------------=================================


	// Display/Draw related methods ===================------------==========================


	// Misc. methods ==========================------------=================================
}
