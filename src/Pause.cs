/*
 * A pause button. Releasing the press over the texture sets a flag that Match reads once, and a
 * press enlarges and tints the button until release.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
	public Color defColor;
	public Color clickedColor;
	private bool pauseClicked;
	public float scale = 1.1f;

	// Use this for initialization
	void Start()
	{
		defColor = guiTexture.color;
		pauseClicked = false;
	}

	public void OnMouseDown()
	{
		guiTexture.color = clickedColor;
		this.guiTexture.transform.localScale *= scale;
	}

	public void OnMouseUp()
	{

		this.guiTexture.transform.localScale /= scale;
		guiTexture.color = defColor;
		pauseClicked = guiTexture.HitTest(Input.mousePosition);
	}

	/// <summary>
	/// Reading returns true only once per click, because the getter clears the flag.
	/// </summary>
	public bool PauseClicked
	{
		get
		{
			if (pauseClicked)
			{
				pauseClicked = false;
				return true;
			}
			return false;
		}
		set { pauseClicked = value; }
	}
}
