/*
 * Enters tournament mode when a touch ends on the button or the editor gets a mouse click: it sets
 * GameParameters.gameMode to Tournament and loads the "selectplayer" scene, or it opens the store
 * page when isProEdition is false.
 */
using UnityEngine;

public class ButtonTournament : ButtonBase {
	public GUISkin customSkin;
	public bool isProEdition=true;

	void PressAction()
	{
		if (isProEdition) {
			GameParameters.gameMode = GameMode.Tournament;
			Application.LoadLevel ("selectplayer");
		} else {	
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.welnevo.grandtenniscuppro");
		}	
	}

	void OnMouseUp()
	{
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
			PressAction();
	}
	
	override protected void Update () {
		base.Update();
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended && guiTexture.HitTest(touch.position))
			{
				PressAction();
				break;
			}
		}
	}
}
