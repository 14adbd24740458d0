/*
 * Gives press feedback to GUITexture buttons: subclasses call this Update so the button grows
 * while any touch is over it.
 */
using UnityEngine;

public class ButtonBase : MonoBehaviour
{
	private bool pressed;
	public float scale = 1.3f;
	
	protected virtual void Update()
	{
        foreach (Touch t in Input.touches)
        {
            if (guiTexture.HitTest(t.position))
            {
                if (!pressed)
                {
                    // Multiplying once and later dividing restores the size, e.g. 1 becomes 1.3
                    // and then 1 again; pressed keeps each step to once.
                    transform.localScale *= scale;
                    pressed = true;
                }
                return;
            }
        }
        if (pressed)
        {
            pressed = false;
            transform.localScale /= scale;
        }

	}
}
