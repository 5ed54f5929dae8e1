/*
 * Per-wheel helper for GearMainScript that toggles the colliders under the wheel, zeroing its
 * spin, and sets its opacity. Awake passes mainScript to the child GearColliderScript, so the
 * field must be set on the prefab before Instantiate.
 */
using UnityEngine;

[System.Serializable]
public class GearWheelScript : MonoBehaviour
{

    public GearMainScript mainScript;
    public Rigidbody rigid;
    public Renderer render;

    public virtual void Awake()
    {
        GearColliderScript collider = (GearColliderScript)gameObject.GetComponentInChildren(typeof(GearColliderScript));
        collider.mainScript = mainScript;
    }

    public virtual void enableAllColiders(bool state)
    {
        // Only descendants are visited; a collider on the wheel's own object is left as it is.
        interateAllColliders(gameObject, state);
        rigid.angularVelocity = Vector3.zero;
    }

    private void interateAllColliders(GameObject go, bool state)
    {
        foreach (Transform child in go.transform)
        {
            Collider collider = (Collider)child.gameObject.GetComponent(typeof(Collider));
            if (collider != null) collider.enabled = state;
            interateAllColliders(child.gameObject, state);
        }
    }

    public virtual void setAlpha(float alpha) {

		float clampedAlpha;

		clampedAlpha = alpha;

		// Clamps to the range 0 to 1; for example, 1.4 becomes 1 and -0.2 becomes 0.
		if(clampedAlpha>1) clampedAlpha = 1;

		if(clampedAlpha<0) clampedAlpha = 0;


		Color wheelColor = render.gameObject.renderer.material.color;
		wheelColor.a = clampedAlpha;
		render.gameObject.renderer.material.color = wheelColor;


	}
}
