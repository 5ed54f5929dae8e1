/*
 * Rocks the object back and forth about its y axis with iTween, from -60 to 60 degrees and back.
 * Each swing takes 2 seconds with ease-in-out. Every tween's completion callback starts the
 * opposite swing, so the motion repeats for as long as the object lives.
 */
using System;
using System.Collections;
using Boo;
using Boo.Lang;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

[Serializable]
public class LoadingEffect : MonoBehaviour
{
    public virtual void Awake()
    {
        rotateLeft();
    }

    private void rotateLeft()
    {
        Hashtable properties = new Hash();
        properties.Add("y", -60);
        properties.Add("time", 2);
        properties.Add("easetype", "easeInOutQuad");
        // When the left swing ends, onRotateLeft calls rotateRight, which keeps the cycle going.
        properties.Add("onComplete", "onRotateLeft");
        properties.Add("onCompleteTarget", this.gameObject);
        iTween.RotateTo(gameObject, properties);
    }

    private void onRotateLeft()
    {
        rotateRight();
    }

    private void rotateRight()
    {
        Hashtable properties = new Hash();
        properties.Add("y", 60);
        properties.Add("time", 2);
        properties.Add("easetype", "easeInOutQuad");
        // The right swing's completion calls rotateLeft directly.
        properties.Add("onComplete", "rotateLeft");
        properties.Add("onCompleteTarget", this.gameObject);
        iTween.RotateTo(gameObject, properties);
    }

    private void onRotateRight()
    {
        rotateLeft();
    }
}
