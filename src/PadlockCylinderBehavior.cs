/*
 * Drives one wheel that spins about its local z axis each frame until clicked, and its orientation
 * at Start is the target it must be stopped near. The managing script sets speed and initialSpeed,
 * calls StopRotating on clicks, and reads and resets clicked and possitioned.
 */
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class PadlockCylinderBehavior : MonoBehaviour
{
	// Editor exposed definitions -------------------------------------------------------------------


	// Public/protected definitions -----------------------------------------------------------------

	public float initialSpeed;

	public float speed;

	public bool possitioned;

	public bool clicked;

	public AudioClip errorStopWheel;

	public AudioClip stopWheel;

	// Private definitions --------------------------------------------------------------------------

	private Quaternion FINAL_ROTATION;

	// Initialization -------------------------------------------------------------------------------


	public PadlockCylinderBehavior() : base()
	{
		return;
	}

	// Interface defintitions -----------------------------------------------------------------------


	public virtual void Start()
	{
		// Captured before any spinning, so the placed orientation is the solved one.
		FINAL_ROTATION = transform.localRotation;
	}


	// Core methods ----------------------=====================--------------------------------------


	// Update methods =============================================================================


	public virtual void Update()
	{
		// Spinning pauses while a popup is shown; speed is degrees per second and its sign sets
		// the direction.
		if (!clicked && !PopupManager.isPopupActive())
		{
			transform.Rotate(0f, 0f, Time.deltaTime * speed);
		}
	}


	/// <summary>
	/// Returns true on a miss. Within 15 degrees of the target, e.g. 10 off, the wheel tweens back
	/// over one second and is positioned; 20 off only plays the error sound. clicked is set either
	/// way.
	/// </summary>
	public virtual bool StopRotating()
	{
		clicked = true;
		float myAngle = Quaternion.Angle(transform.localRotation, FINAL_ROTATION);
		if (myAngle <= 15f)
		{
			iTween.RotateTo(gameObject, new Hash
			{
				{ "z", FINAL_ROTATION.eulerAngles.z },
				{ "islocal", true },
				{ "time", 1 }
			});
			possitioned = true;
			audio.PlayOneShot(stopWheel, Mathf.Min(AudioListener.volume, audio.volume));
			return false;
		}
		else
		{
			audio.PlayOneShot(errorStopWheel, Mathf.Min(AudioListener.volume, audio.volume));
			return true;
		}
	}


	// Collision methods ==========================------------=================================


	// Event methods ==========================------------=================================


	// Display/Draw related methods ===================------------==========================


	// Misc. methods ==========================------------=================================
}
