/*
 * Turns a touch ending on this button's GUI texture, or a mouse click in the editor, into a call
 * to PressAction on the GUITap component of the scene's "Tap" object, which commits the character
 * selection.
 */
using UnityEngine;
 

public class ButtonStadium : ButtonBase {

	private GameObject tap;
	private GUITap tapCS;
	public bool mnitem;

	void Start()
	{
		tap=GameObject.Find("Tap");
	}
	
	void PressAction()
	{	
		tapCS=tap.gameObject.GetComponent<GUITap>();
		
		tapCS.PressAction();
		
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
	
	void OnMouseUp()
	{
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
			PressAction();
	}
}
