using UnityEngine;

/*
	The class that Laucnhes the native leaderboards
*/
public class ButtonLeaderBoardGameCircle : ButtonBase {
	public GUISkin guiskin;
	private bool showWarningWindow = false;
	void OnMouseUp() {
		LaucnLeaderBoards();
	}
	
	/// <summary>
	/// Touch input for Android, while OnMouseUp covers mouse clicks. Each touch that ends over the
	/// texture calls LaucnLeaderBoards once.
	/// </summary>
	protected override void Update () {
		//this for Android
		foreach(Touch tc in Input.touches)
		{
			if((this.guiTexture.HitTest(tc.position))&&(tc.phase == TouchPhase.Ended))
			{
			   LaucnLeaderBoards();
			}
		}
		base.Update();
	}
	
	/// <summary>
	/// If the player is not signed in, a warning window is shown instead of the overlay.
	/// </summary>
	void LaucnLeaderBoards()
	{
		//Display the GameCircle Leaderboard User Interface. Depending on the parameter you pass in 
		//you can emulate the protocol genre using ShowLeaderboardOverlay(); hiding the left navigation,
		//personal rank and your friend buttons or choose ShowLeaderboardsOverlay(); which displays 
		//the whole protocol.
		if(AGSPlayerClient.IsSignedIn())
		{
			//show the leaderboard
			AGSLeaderboardsClient.ShowLeaderboardsOverlay();
		}
		else
		{
			showWarningWindow = true;
		}
		
	}
	
	private void OnGUI() {
		//set the skin to the label
		guiskin.label.fontSize = 20;
		
		// The font is 12 below 800 pixels wide, 25 above 1000, and 20 in between. This changes the
		// shared skin asset, so every user of guiskin gets the new size.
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
		 	// The window is half the screen in each direction and centred. For example, 1280x720
		 	// gives a 640x360 box at (320,180).
		 	int w = Screen.width / 2;
		 	int h = Screen.height / 2;
			int x = Screen.width / 2 - w / 2;
		    int y = Screen.height / 2 - h / 2;
			//draw the window
		 	GUI.Box(new Rect(x,y,w,h), "WARNING");
		 	// The label and the OK button are placed from quarter sizes of the window.
		 	int buttonW = w / 2;
		 	int buttonH = h / 2;
			//draw error message in screen
			GUI.Label(new Rect( x + (buttonW / 2), y + 40, buttonW + 50, buttonH ),"To access the leaderboards please sign into Amazon GameCircle.");
		 	
		 	//draw the button
		 	if(GUI.Button(new Rect(x + (buttonW / 2), h + buttonH - buttonH / 2, buttonW, buttonH / 2), "OK")){
			 	//just close this window
			 	showWarningWindow = false;
		 	}
	}
	
}
