using UnityEngine;
using UnityEngine.UI;

// This class illustrates the most basic example
public class GeneralSimpleUiJS : MonoBehaviour {
    public RectTransform button;

    public virtual void Start() {
        Debug.Log("For better examples see the 4.6_Examples folder!");

        // With no button assigned, no tween is started at all.
        if (button == null) {
            Debug.LogError("Button not assigned! Create a new button via Hierarchy->Create->UI->Button. Then assign it to the button variable");
        } else {
            // This will tween the button from its current position to 200,100
            LeanTween.value(button.gameObject, button.anchoredPosition, new Vector2(200f, 100f), 1f).setOnUpdateVector3(delegate(Vector3 val) {
                button.anchoredPosition = new Vector2(val.x, val.y);
            });

            // This will tween a value from 1 to 0.5 and log it
            LeanTween.value(this.gameObject, 1f, 0.5f, 1f).setOnUpdate(delegate(float volume) {
                Debug.Log("volume:" + volume);
            });

            // This will tween the gameobject that this script is attached to from its current position up by 1 unit over 1 second
            LeanTween.value(this.gameObject, this.gameObject.transform.position, this.gameObject.transform.position + new Vector3(0, 1f, 0), 1f).setOnUpdateVector3(delegate(Vector3 val) {
                this.gameObject.transform.position = val;
            });

            // This will tween the color of the button from red to green over 1 second
            LeanTween.value(this.gameObject, Color.red, Color.green, 1f).setOnUpdateColor(delegate(Color val) {
                // The Image is looked up on every update. The button must have one, or this
                // throws.
                Image img = (Image) button.gameObject.GetComponent(typeof(Image));
                img.color = val;
            });

            // This will move the button to 200,-100,0 over 1 second on a 1 second delay
            LeanTween.move(button, new Vector3(200, -100, 0), 1f).setDelay(1f);

            // This will rotate the button around the center by 90 degrees, over 1 second on a 2 second delay
            LeanTween.rotateAround(button, Vector3.forward, 90f, 1f).setDelay(2f);

            // This will scale the button by 2 times, over 1 second on a 3 second delay
            LeanTween.scale(button, button.localScale * 2f, 1f).setDelay(3f);

            // This will rotate the button back by 90 degrees, while doing so it will use a "PunchEase" to wiggle around
            LeanTween.rotateAround(button, Vector3.forward, -90f, 1f).setDelay(4f).setEase(LeanTweenType.punch);
        }
    }
}
