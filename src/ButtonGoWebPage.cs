/*
 * Loads the moreapps scene on mouse release on any platform, or when a touch ends over the button.
 */
using UnityEngine;

public class ButtonGoWebPage : ButtonBase
{
		private void OnMouseUp()
		{
				Application.LoadLevel("moreapps");
		}

	protected override void Update ()
	{
		foreach (Touch t in Input.touches)
		{
			if (guiTexture.HitTest(t.position))
                    if (t.phase == TouchPhase.Ended)
					    Application.LoadLevel("moreapps");
		}
		base.Update ();
	}
}
