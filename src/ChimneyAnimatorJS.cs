/*
 * Runs a chimney puff. After delay seconds, and once the transform's position lies inside the
 * parent canvas's pixel rect, it moves the particle object to the world point for the chimney's
 * screen position, raised 20 units. Then, after 2 seconds, it pulses the scale up by 0.1 on x and
 * z while the particles play, and scales back. scaleDown names onScaledDown, the same wait routine
 * OnEnable starts, as its completion callback. Each enable records the current scale as the rest
 * scale.
 */
using System.Collections;
using Boo.Lang;

using UnityEngine;

[System.Serializable]
public class ChimneyAnimatorJS : MonoBehaviour
{

	

	public float delay = 10;
	public float maxDelay = 10.7f;

	public GameObject ParticleObject;
	public ParticleSystem Particles;
	public Canvas parentCanvas;

	private Vector3 initialScale;

	public virtual void OnEnable ()
	{
		initialScale = transform.localScale;
		StartCoroutine(onScaledDown());
	}

	private void scaleUp ()
	{
		ParticleObject.transform.position = Camera.main.ScreenToWorldPoint(gameObject.transform.position);
		ParticleObject.transform.position = new Vector3(ParticleObject.transform.position.x, ParticleObject.transform.position.y + 20, ParticleObject.transform.position.z);
		Hashtable interpolationParams = new Boo.Lang.Hash();
		interpolationParams.Add("scale", new Vector3(initialScale.x + 0.1f, initialScale.y, initialScale.z + 0.1f));
		interpolationParams.Add("time", 0.2f);
		interpolationParams.Add("delay", 2);
		interpolationParams.Add("easetype", "easeOutQuad");
		interpolationParams.Add("onComplete", "scaleDown");
		interpolationParams.Add("onstart", "particlePlay");
		interpolationParams.Add("onCompleteTarget", gameObject);

		iTween.ScaleTo(gameObject, interpolationParams);

	}

	private void particlePlay()
	{
		Particles.Play();
	}

	private void scaleDown ()
	{
		Hashtable interpolationParams = new Boo.Lang.Hash();
		interpolationParams.Add("scale", initialScale);
		interpolationParams.Add("time", 0.2f);
		interpolationParams.Add("delay", 0);
		interpolationParams.Add("easetype", "easeOutQuad");
		interpolationParams.Add("onComplete", "onScaledDown");
		interpolationParams.Add("onCompleteTarget", gameObject);

		iTween.ScaleTo(gameObject, interpolationParams);

	}

	private IEnumerator onScaledDown ()
	{
		yield return new WaitForSeconds(delay);

		// Rechecks every delay seconds until the position falls inside the canvas rect, so an
		// off-screen chimney does not puff.
		while (!(parentCanvas.pixelRect.Contains(transform.position)))
		{
			yield return new WaitForSeconds(delay);
		}

		scaleUp();
	}
}
