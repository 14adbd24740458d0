/*
 * Starts single mode: it sets the game mode and opens player selection when a touch ends over the
 * button, or on mouse release in the editor.
 */
using UnityEngine;

public class ButtonSingle : ButtonBase
{
	private void PressAction()
	{
		GameParameters.gameMode = GameMode.Single;
		Application.LoadLevel("selectplayer");
	}

	protected override void Update ()
	{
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
