/*
 * Resumes play from the pause screen: it sets time scale back to 1 and hides the three pause
 * textures, this button's own among them, found by object name.
 */
using UnityEngine;

public class ButtonBackToGame : ButtonBase
{
	void PressAction()
	{
		Time.timeScale = 1f;
		GameObject.Find("PauseBackground").guiTexture.enabled = false;
		GameObject.Find("PauseButtonBackToGame").guiTexture.enabled = false;
		GameObject.Find("PauseButtonMainMenu").guiTexture.enabled = false;
	}
		
	protected override void Update ()
	{
		// Once hidden, the button also skips the base press scaling, so it does nothing until
		// shown again.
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

		private void OnMouseUp()
		{
				if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
						PressAction ();
				}
		}
}
