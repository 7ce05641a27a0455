/*
 * Turns a single-finger drag into one slot change per touch: "top", "bottom", "left" or "right".
 * The slot change goes to the taxi controller, and a successful change is also reported to the
 * tutorial. `ended` blocks further swipes until a new touch begins, and any pending `slotToChange`
 * is used once and then cleared each frame.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour {

	private Vector2 touchStartPosition;

	public bool ended;

	public string slotToChange;

	public Vector2 swipeDistance = new Vector2(17.0f, 17.0f);

	public void Update()
	{
		// While not playing, any touch in progress is marked as used, so it cannot trigger a swipe
		// when play resumes.
		if(!GameManager.Instance.IsPlaying)
		{
			ended = true;
			return;
		}

		if (Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			
			if (touch.phase == TouchPhase.Began)
			{
				ended = false;
				touchStartPosition = touch.position;
			}
			else if (touch.phase == TouchPhase.Moved && !ended)
			{				
				// Classifies the drag while it moves, so a swipe fires as soon as it passes the
				// threshold, not only on release.
				slotToChange = detectTouch(touch);
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (!ended)
				{
					slotToChange = detectTouch(touch);
				}
				ended = false;
			}
		}

		if (slotToChange != string.Empty)
		{
			if (TaxiController.Instance.changeSlot(slotToChange) && GameManager.Instance.tutorialState && TutotialControler.Instance != null)
				TutotialControler.Instance.swiped(slotToChange);
		}
		slotToChange = string.Empty;
	}

	/// <summary>
	/// Measures the drag from where the touch started. A slope of |dy/dx| above 0.55 counts as
	/// vertical. For example, (5, 40) gives a slope of 8 and moves 40 &gt; 17, so the result is
	/// "top". (30, 10) gives 0.33, so it is horizontal and returns "right". A steep drag shorter
	/// than the vertical threshold returns empty and is never read as horizontal.
	/// </summary>
	private string detectTouch(Touch touch)
	{
		Vector2 delta = touch.position - touchStartPosition;
		// Replaces a zero x with 1 so the slope division never divides by zero.
		if (delta.x == 0.0f)
		{
			delta.x = 1.0f;
		}
		float angle = Mathf.Abs(delta.y / delta.x);
		// vertical
		if (angle > 0.55f && Mathf.Abs(delta.y) > swipeDistance.y)
		{
			if (delta.y > 0)
			{
				ended = true;
				return "top";
			}
			else if (delta.y < 0)
			{
				ended = true;
				return "bottom";
			}
		}
		// horizontal
		else
		{
			if (Mathf.Abs(delta.x) > swipeDistance.x)
			{
				ended = true;
				return delta.x > 0 ? "right" : "left";
			}
		}

		return string.Empty;
	}
}
