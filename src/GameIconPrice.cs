/*
 * Lays out a price badge made of a text mesh and a coin sprite, and shows or hides it. setPrice
 * writes the number, moves the coin to sit left of the text, then recentres the badge inside its
 * parent.
 */
using System;
using UnityEngine;

[Serializable]
public class GameIconPrice : MonoBehaviour
{
    public TextMesh textMesh;
    public GameObject coinIcon;

    public void setPrice(int price)
    {
        textMesh.text = price.ToString();
        // The coin's world x becomes the text's left edge minus the coin's half-width, so the two
        // touch without overlapping.
        var moveOffset = textMesh.gameObject.renderer.bounds.min.x - coinIcon.renderer.bounds.extents.x;
        var position = coinIcon.transform.position;
        position.x = moveOffset;
        coinIcon.transform.position = position;
        
        // The bounds start as a zero-size box at the badge's own pivot, so the pivot is always
        // inside the measured area along with every child renderer.
        Bounds bounds = new Bounds(this.transform.position, Vector3.zero);
        Renderer[] rendererArray = gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rendererArray.Length; i++) {
            bounds.Encapsulate(rendererArray[i].bounds);
        }
        
        
        // Shifts the badge so the measured centre lands at x = 1.9 in the parent's local space;
        // for example, a centre at 2.4 gives moveValue 0.5, and localPosition.x drops by 0.5.
        var moveValue = transform.parent.InverseTransformPoint(bounds.center).x - 1.9f;
        var localPosition = transform.localPosition;
        localPosition.x = transform.localPosition.x - moveValue;
        transform.localPosition = localPosition;
    }

    /// <summary>
    /// Hides or shows only the text and coin renderers; position and price are left as they are.
    /// </summary>
    public virtual void enable(bool status)
    {
        textMesh.gameObject.renderer.enabled = status;
        coinIcon.gameObject.renderer.enabled = status;
    }
}
