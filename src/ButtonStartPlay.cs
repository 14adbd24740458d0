/*
 * Starts the chosen match scene from a touch or an editor click. The stadium picker sets the scene
 * name and the edition flag through setStadium. Without the pro flag, any scene other than
 * "playgame" opens the store page instead.
 */
using UnityEngine;

public class ButtonStartPlay : ButtonBase
{
	private bool showUpgradeWindow = false;

    public GUISkin customSkin;

    private bool isProEdition = false; // set the default value in setStadium

    public bool mnitem;
    private string sceneName = "playgame";

    public void setStadium(string name, bool isPro)
    {
        isProEdition = isPro;
        sceneName = name;
    }

	void PressAction()
	{

        // With mnitem set, the press only goes through while Time.deltaTime is zero, which happens
        // when timeScale has been set to 0.
        if (mnitem == true && Time.deltaTime != 0)
        {
            return;
        }

        // set normal speed
        Time.timeScale = 1;

        if (isProEdition) 
        {
            Application.LoadLevel(sceneName);
        }
        else {
            if (sceneName == "playgame") {
                Application.LoadLevel(sceneName);
            } else {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.welnevo.grandtenniscuppro");
            }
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
