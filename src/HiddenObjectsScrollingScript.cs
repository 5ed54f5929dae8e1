/*
 * Lets the player drag this object in X and Y, keeps it gliding with decaying inertia after
 * release, and keeps its content covering the screen. Start builds a bounding box from all child
 * renderers, optionally moves its edges to four bound objects, and records the screen edges in
 * world space. LateUpdate does all the movement, only while no popup is open and the main script's
 * puzzlePassed is false. isMoved reports whether the current drag has moved.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HiddenObjectsScrollingScript : MonoBehaviour
{
	/// <summary>
	/// Scales cursor delta into world movement; e.g. a drag delta of 20 moves the object 3 units.
	/// </summary>
	private float SCROLL_SPEED;

	private float INERTIA_DURATION;

	private int MIN_DELTA_POSITION;

	private int MIN_DELTA_POS_AUTOSCROLL;

	public GameObject leftBound;

	public GameObject rightBound;

	public GameObject topBound;

	public GameObject bottomBound;

	public HiddenObjectsMainScript puzzleMainScript;

	private bool moved;

	private int scrollVelocityX;

	private int scrollVelocityY;

	private int timeTouchPhaseEnded;

	private float minBoundX;

	private float minBoundY;

	private float maxBoundX;

	private float maxBoundY;

	private Bounds bounds;

	public HiddenObjectsScrollingScript()
	{
		SCROLL_SPEED = 0.15f;
		INERTIA_DURATION = 2f;
		MIN_DELTA_POSITION = 5;
		MIN_DELTA_POS_AUTOSCROLL = 10;
	}

	public virtual void Start()
	{
		// Starts as a zero-size box at the object's position and grows to enclose every child
		// renderer's bounds.
		bounds = new Bounds(transform.position, Vector3.zero);
		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
		{
			bounds.Encapsulate(renderers[i].bounds);
		}
		if (leftBound != null)
		{
			// Works out to leftBound's X; each of the other three bound objects likewise replaces
			// its own edge.
			float leftX = bounds.min.x - (bounds.min.x - leftBound.transform.position.x);
			Vector3 min = bounds.min;
			min.x = leftX;
			bounds.min = min;
		}
		if (rightBound != null)
		{
			float rightX = bounds.max.x - (bounds.max.x - rightBound.transform.position.x);
			Vector3 max = bounds.max;
			max.x = rightX;
			bounds.max = max;
		}
		if (topBound != null)
		{
			float topY = bounds.max.y - (bounds.max.y - topBound.transform.position.y);
			Vector3 max = bounds.max;
			max.y = topY;
			bounds.max = max;
		}
		if (bottomBound != null)
		{
			float bottomY = bounds.min.y - (bounds.min.y - bottomBound.transform.position.y);
			Vector3 min = bounds.min;
			min.y = bottomY;
			bounds.min = min;
		}
		// World X and Y of the screen's left, right, bottom and top edges at the object's distance
		// from the camera, used by the clamps at the end of LateUpdate.
		minBoundX = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, CursorUtils.distanceFromCam(gameObject))).x;
		maxBoundX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, CursorUtils.distanceFromCam(gameObject))).x;
		minBoundY = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, CursorUtils.distanceFromCam(gameObject))).y;
		maxBoundY = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, CursorUtils.distanceFromCam(gameObject))).y;
	}

	public virtual bool isMoved()
	{
		return moved;
	}

	public virtual void LateUpdate()
	{
		if (!PopupManager.isPopupActive() && !puzzleMainScript.puzzlePassed)
		{
			if (CursorUtils.hitState() == HitState.DownNoChange)
			{
				// Moves on both axes once either delta component reaches MIN_DELTA_POSITION, so
				// small jitter while holding is ignored.
				if (Mathf.Abs(CursorUtils.deltaPosition().x) >= MIN_DELTA_POSITION || !(Mathf.Abs(CursorUtils.deltaPosition().y) < MIN_DELTA_POSITION))
				{
					moved = true;
					float newX = transform.position.x + CursorUtils.deltaPosition().x * SCROLL_SPEED;
					Vector3 position = transform.position;
					position.x = newX;
					transform.position = position;
					float newY = transform.position.y + CursorUtils.deltaPosition().y * SCROLL_SPEED;
					Vector3 position2 = transform.position;
					position2.y = newY;
					transform.position = position2;
				}
			}
			if (CursorUtils.hitState() == HitState.Up)
			{
				if (!(Mathf.Abs(CursorUtils.deltaPosition().x) < MIN_DELTA_POS_AUTOSCROLL))
				{
					// Velocity is delta over deltaTime truncated to an int; e.g. 30 over 0.02
					// gives 1500, while a delta under MIN_DELTA_POS_AUTOSCROLL gives no inertia on
					// that axis.
					scrollVelocityX = UnityBuiltins.parseInt(CursorUtils.deltaPosition().x / CursorUtils.deltaTime());
				}
				else
				{
					scrollVelocityX = 0;
				}
				if (!(Mathf.Abs(CursorUtils.deltaPosition().y) < MIN_DELTA_POS_AUTOSCROLL))
				{
					scrollVelocityY = UnityBuiltins.parseInt(CursorUtils.deltaPosition().y / CursorUtils.deltaTime());
				}
				else
				{
					scrollVelocityY = 0;
				}
				// The cast truncates Time.time, e.g. 12.7 becomes 12, and progress below counts
				// from that value.
				timeTouchPhaseEnded = (int)Time.time;
			}
			if (CursorUtils.hitState() == HitState.UpNoChange)
			{
				moved = false;
				// Mathf.Lerp clamps progress to 1, so velocity falls linearly to zero
				// INERTIA_DURATION seconds after timeTouchPhaseEnded; e.g. one second in, 1500 has
				// become 750.
				float progress = (Time.time - timeTouchPhaseEnded) / INERTIA_DURATION;
				float velocity = 0f;
				if (scrollVelocityX != 0)
				{
					velocity = Mathf.Lerp(scrollVelocityX, 0f, progress);
					float newX = transform.position.x + velocity * Time.deltaTime * SCROLL_SPEED;
					Vector3 position = transform.position;
					position.x = newX;
					transform.position = position;
					if (!(progress < INERTIA_DURATION))
					{
						scrollVelocityX = 0;
					}
				}
				if (scrollVelocityY != 0)
				{
					velocity = Mathf.Lerp(scrollVelocityY, 0f, progress);
					float newY = transform.position.y + velocity * Time.deltaTime * SCROLL_SPEED;
					Vector3 position = transform.position;
					position.y = newY;
					transform.position = position;
					if (!(progress < INERTIA_DURATION))
					{
						scrollVelocityY = 0;
					}
				}
			}
			// If the content's left edge has moved right of the screen's left edge, the object
			// shifts back by the gap and X inertia stops; e.g. an edge at -8 against -10 moves it
			// 2 left. The other three checks do the same for their edges.
			if (!(transform.TransformPoint(bounds.min).x <= minBoundX))
			{
				float offset = transform.TransformPoint(bounds.min).x - minBoundX;
				float newX = transform.position.x - offset;
				Vector3 position = transform.position;
				position.x = newX;
				transform.position = position;
				scrollVelocityX = 0;
			}
			if (!(transform.TransformPoint(bounds.max).x >= maxBoundX))
			{
				float offset = maxBoundX - transform.TransformPoint(bounds.max).x;
				float newX = transform.position.x + offset;
				Vector3 position = transform.position;
				position.x = newX;
				transform.position = position;
				scrollVelocityX = 0;
			}
			if (!(transform.TransformPoint(bounds.min).y <= minBoundY))
			{
				float offset = transform.TransformPoint(bounds.min).y - minBoundY;
				float newY = transform.position.y - offset;
				Vector3 position = transform.position;
				position.y = newY;
				transform.position = position;
				scrollVelocityY = 0;
			}
			if (!(transform.TransformPoint(bounds.max).y >= maxBoundY))
			{
				float offset = maxBoundY - transform.TransformPoint(bounds.max).y;
				float newY = transform.position.y + offset;
				Vector3 position = transform.position;
				position.y = newY;
				transform.position = position;
				scrollVelocityY = 0;
			}
		}
	}

	public virtual void Main()
	{
	}
}
