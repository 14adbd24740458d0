/*
 * Closes the message box when a touch ends over this enabled button, by sending HideMessage to the
 * object named MessageBox.
 */
using UnityEngine;

public class ButtonOk : ButtonBase
{
	void PressAction()
	{
        GameObject.Find("MessageBox").SendMessage("HideMessage");
	}
		
	protected override void Update ()
	{
		if (!guiTexture.enabled) return;
        base.Update();
		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Ended && guiTexture.HitTest(t.position))
			{
				PressAction();
				break;
			}
		}
	}
}
