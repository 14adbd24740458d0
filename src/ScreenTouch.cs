/*
 * Turns a swipe into shot input: the start and end of a touch, or a mouse press and release on
 * this object's collider, give a vector that other code reads as direction, axes and speed.
 * Touches that begin or end on the pause button go to it instead. If several touches change in one
 * frame, the last one sets the positions.
 */
using UnityEngine;

public class ScreenTouch : MonoBehaviour
{
	private Vector2 begPos;
	private Vector2 endPos;
	private bool hasTouch;

	private Pause pauseButton;

    void Start()
    {
		pauseButton = GameObject.Find("Pause").GetComponent<Pause>();
        enabled = true;
    }

	void Update()
	{
		foreach(Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Began)
			{
				if(pauseButton.guiTexture.HitTest(t.position))
				{
						pauseButton.OnMouseDown();
				}
				else begPos = t.position;
			}
			else if (t.phase == TouchPhase.Ended)
			{
				if(pauseButton.guiTexture.HitTest(t.position))
				{
						pauseButton.OnMouseUp();
				}
				else
				{
					endPos = t.position;
					hasTouch = true;
				}
			}
		}
	}
	
	void OnMouseDown ()
	{
		begPos = Input.mousePosition;
	}

	void OnMouseUp()
	{
		endPos = Input.mousePosition;
		hasTouch = true;
	}

	public bool HasTouch
	{
		get
		{
			// Reading the property clears the flag, so each swipe is reported once.
			if (hasTouch)
			{
				hasTouch = false;
				return true;
			}
			return false;
		}
	}
	public float TouchAngle
	{
		get
		{
			// Gives the signed angle from straight up, positive for a rightward swipe, divided by
			// 1.5 and clamped; a swipe 90 degrees to the right gives 60, clamped to 45.
			float angle = Vector2.Angle(endPos - begPos, Vector2.up);
			if (Vector3.Cross(endPos - begPos, Vector2.up).z < 0) angle = -angle;
			angle /= 1.5f;
			if (angle > 45) angle = 45;
			if (angle < -45) angle = -45;
			return angle;
		}
	}
	private Vector2 axisInfo
	{
		get
		{
			// Swipe as a fraction of screen width and height; normalising and rescaling by the
			// same length leaves it as it was.
			Vector2 a = endPos - begPos;
			a.x /= Screen.width;
			a.y /= Screen.height;
			float length = a.magnitude; a = a.normalized; a *= length;
			return a;
		}
	}
	public float AxisHorizontal
	{
		get {
			return axisInfo.x;
		}
	}
	public float AxisVertical
	{
		get {
			return axisInfo.y;
		}
	}
	public int Speed
	{
		get
		{
			float speed = axisInfo.magnitude;
			// A swipe of half the screen gives 0.5 / 0.33 ≈ 1.52, which rounds to 2.
			speed /= 0.33f;
			return Mathf.RoundToInt(speed);
		}
	}
}
