/*
 * Shows a full-screen purchase prompt when a touch ends on this button. The press only raises
 * showWindow, and OnGUI draws the prompt each frame until "Not Now" clears it.
 */
using UnityEngine;

public class ButtonWarmUp : ButtonBase {
	public GUISkin customSkin;
	private bool showWindow = false;

	void PressAction()
	{
		showWindow = true;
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

	void OnGUI() 
	{
		GUI.skin=customSkin;
		
		if (showWindow) 
		{
			float windowWidth=450;
			float windowHeigth=400;
			// The 450-wide panel is centred horizontally. On a 1280-wide screen windowPosX is 640
			// - 225 = 415, so the buttons sit at x 515, the first at y 150 and the second at y
			// 290.
			float windowPosX=Screen.width/2-windowWidth/2;
			float windowPosY=50;
			
			
			// Make a background box
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);	
			
			GUI.Label (new Rect(windowPosX, windowPosY, windowWidth,60), "Purchase Full Version");
			float buttonWidth=200;
			float buttonHeight=100;
			float buttonPosX=windowPosX+100;
			float buttonPosY=windowPosY+100;
			if (GUI.Button(new Rect(buttonPosX, buttonPosY, buttonWidth, buttonHeight), "Buy Now")) 
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.welnevo.grandtenniscuppro");
			}
			
			if (GUI.Button(new Rect(buttonPosX, buttonPosY+buttonHeight+40, buttonWidth, buttonHeight), "Not Now")) 
			{
				showWindow=false;
			}
		}
	}

}
