/*
 * Lets the user drag this object horizontally, keeps it moving with decaying inertia after
 * release, and pulls it back when its rendered extent leaves screen-based limits. Start measures
 * the children's bounds and turns the margins into world x limits. LateUpdate then reads
 * CursorUtils each frame and skips drag and inertia while a popup is active.
 */
using UnityEngine;

public class ScrollingScript : MonoBehaviour {
	//CONST
	private float SCROLL_SPEED = 0.01f;
	private float INERTIA_DURATION = 2; //seconds
	private int MIN_DELTA_POSITION = 5;
	private int MIN_DELTA_POS_AUTOSCROLL = 10;
	//public
	public float minBound = -10;
	public float maxBound = 10;
	
	//private
	private bool moved = false;
	private int scrollVelocity = 0;
	
	private float timeTouchPhaseEnded = 0;
	
	private Bounds bounds;
	
	/// <summary>
	/// Bounds, in the object's own space, start at its origin with zero size and grow to cover
	/// every child renderer. With no renderers the box stays a single point.
	/// </summary>
	void Start(){
		bounds  = new Bounds (Vector3.zero, Vector3.zero);
	        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
	        foreach (Renderer renderer in renderers){
	            bounds.Encapsulate (transform.InverseTransformPoint(renderer.bounds.min));
	            bounds.Encapsulate (transform.InverseTransformPoint(renderer.bounds.max));
	        }
        // Turns the margins into world x at the object's camera distance. For example, a left
        // screen edge at -8 with minBound -10 gives -18.
        minBound = Camera.main.ScreenToWorldPoint(new Vector3(0,0,CursorUtils.distanceFromCam(gameObject))).x+minBound;
        
        maxBound = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,CursorUtils.distanceFromCam(gameObject))).x-maxBound;
	}
	
	public bool isMoved(){
		return moved;
	}
	
	void LateUpdate(){
		Vector3 position;
		if(CursorUtils.hitState() == HitState.DownNoChange && !PopupManager.isPopupActive()){
		if(Mathf.Abs(CursorUtils.deltaPosition().x)>=MIN_DELTA_POSITION){
		moved = true;
		float newX = transform.position.x +
			CursorUtils.deltaPosition().x*SCROLL_SPEED;
		position = transform.position;
		position.x = newX;
		transform.position = position;
		}
		}
		
		
		if(CursorUtils.hitState() == HitState.Up && !PopupManager.isPopupActive()){
		// A release whose delta is under 10 gives no inertia. Otherwise, velocity is the delta
		// divided by its time, truncated to int.
		if(Mathf.Abs(CursorUtils.deltaPosition().x)<MIN_DELTA_POS_AUTOSCROLL)
			scrollVelocity = 0;
		else
			scrollVelocity = (int)(CursorUtils.deltaPosition().x/CursorUtils.deltaTime());
		timeTouchPhaseEnded = Time.time;
		}
		
		if(CursorUtils.hitState() == HitState.UpNoChange && !PopupManager.isPopupActive()){
			moved = false;
			if(scrollVelocity!=0){
				float timePassed = Time.time - timeTouchPhaseEnded;
				// Lerp clamps t at 1, so the motion reaches zero after 2 seconds. scrollVelocity
				// itself is reset only when lerpTime reaches 2, at 4 seconds.
				float lerpTime = timePassed/INERTIA_DURATION;
				float newVelocity = Mathf.Lerp(scrollVelocity,0,lerpTime);
				float inertiaX = transform.position.x +
					newVelocity*Time.deltaTime*SCROLL_SPEED;
				position = transform.position;
				position.x = inertiaX;
				transform.position = position;
				if(lerpTime >= INERTIA_DURATION)
					scrollVelocity = 0;
			}
		}
		
		//left bound
		if(transform.TransformPoint(bounds.min).x>minBound){
			// Moves left by exactly the overshoot, so the left edge lands on minBound, and stops
			// inertia.
			float scrollBackX = transform.TransformPoint(bounds.min).x-minBound;
			float leftX = transform.position.x - scrollBackX;
			position = transform.position;
			position.x = leftX;
			transform.position = position;
			scrollVelocity = 0;
		}
		//right bound
		if(transform.TransformPoint(bounds.max).x<maxBound){
			// Mirrors the left case: the right edge is moved to maxBound.
			float scrollBackX = maxBound - transform.TransformPoint(bounds.max).x;
			float rightX = transform.position.x + scrollBackX;
			position = transform.position;
			position.x = rightX;
			transform.position = position;
			scrollVelocity = 0;
		}
		
	}

}
