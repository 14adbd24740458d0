using UnityEngine;

/*
	The class that Laucnhes the native singn in window
*/
public class ButtonSingIntoGameCircle : ButtonBase {
	public GUISkin guiskin;
	private bool showWarningWindow = false;
	void OnMouseUp() {
		SignIn();
	}
	
	/// <summary>
	/// Touch input for Android, while OnMouseUp covers mouse clicks. Each touch that ends over the
	/// texture calls SignIn once.
	/// </summary>
	protected override void Update () {
		//this for Android
		foreach(Touch tc in Input.touches)
		{
			if((this.guiTexture.HitTest(tc.position))&&(tc.phase == TouchPhase.Ended))
			{
			   SignIn();
			}
		}
		base.Update();
	}
	
	/// <summary>
	/// If the service is not ready yet, a warning window is shown instead of the overlay.
	/// </summary>
	void SignIn()
	{
		if(AGSClient.IsServiceReady())
		{
			AGSClient.ShowGameCircleOverlay();
		}
		else
		{
			showWarningWindow = true;
		}
	}

	private void OnGUI() {
		//set the skin to the label
		guiskin.label.fontSize = 20;
		
		// Same sizing rules as the leaderboard button: 12 below 800 wide, 25 above 1000, otherwise
		// 20, written to the shared skin.
		if(Screen.width < 800) {
			guiskin.label.fontSize = 12;
		}
		if(Screen.width > 1000) {
			guiskin.label.fontSize = 25;
		}
		
		GUI.skin = guiskin;

		 if(showWarningWindow){
			//Warning window
			warningWindow();
		}
	}
	
	private void warningWindow() {
		 	// The window is centred and half the screen in each direction.
		 	int w = Screen.width / 2;
		 	int h = Screen.height / 2;
			int x = Screen.width / 2 - w / 2;
		    int y = Screen.height / 2 - h / 2;
			//draw the window
		 	GUI.Box(new Rect(x,y,w,h), "WARNING");
		 	int buttonW = w / 2;
		 	int buttonH = h / 2;
			//draw error message in screen
			GUI.Label(new Rect( x + (buttonW / 2), y + 40, buttonW + 50, buttonH ),"Amazon GameCircle is still initializing.");
		 	
		 	//draw the button
		 	if(GUI.Button(new Rect(x + (buttonW / 2), h + buttonH - buttonH / 2, buttonW, buttonH / 2), "OK")){
			 	//just close this window
			 	showWarningWindow = false;
		 	}
	}
	
}
