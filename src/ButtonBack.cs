/*
 * Returns to another scene, by default the main menu, when a touch ends over this button or, in
 * the editor only, on mouse release, first setting time scale back to 1.
 */
using UnityEngine;

public class ButtonBack : ButtonBase
{
    public bool mnitem;
	public string sceneName = "mainmenu";

	private void PressAction()
	{
		// With mnitem set, the press is ignored unless deltaTime is zero, as it is while the game
		// is paused.
		if (mnitem && Time.deltaTime != 0f) return;
		Time.timeScale = 1f;
		Application.LoadLevel(sceneName);
	}

    protected override void Update()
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
