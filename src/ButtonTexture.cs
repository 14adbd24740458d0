/*
 * Shows the hover texture while any touch is over this GUITexture, and the standard one otherwise.
 */
using UnityEngine;

public class ButtonTexture : MonoBehaviour
{
	public Texture2D standard;
	public Texture2D hover;
	
	// Update is called once per frame
	void Update ()
	{
		guiTexture.texture = standard;
		foreach (Touch t in Input.touches)
		{
			if (guiTexture.HitTest(t.position))
			{
				guiTexture.texture = hover;
			}
		}
	}
}
