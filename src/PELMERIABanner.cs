using UnityEngine;
using System.Collections;

public class PELMERIABanner : MonoBehaviour {
	
	public GUISkin bannerGUISkin;
	
	private bool bannerReady = false;
	
	//check if the continue button must be displayed (after the countdown timer to remove the banner)
	private bool showContinueButton = false;
	
	//the imported banner image
	private Texture2D bannerImage;
	
	//the styles for the two buttons
	private GUIStyle bannerButtonStyle;
	private GUIStyle skipButtonStyle;
	
	//show the text countdown
	private bool showCountDownTimer = false;
	
	//change to the PELMERIA server IP
	public string ip = "localhost";
	public string sdk = "http://localhost/welnevo-online/sdk/";
	public string launchURL = "http://localhost/welnevo-online/login.php";
	public string productName = "PELMERIA Tennis Cup";
	public string productVersion = "3.0";
	
	//how many seconds let the banner be displayed before proceed (max time)
	private double timeLeft = 5;
	
	/// <summary>
	/// The countdown starts at 8 seconds, not the 5 set on the field. The banner download and the
	/// countdown run independently, so the scene moves on after about 8 seconds whether or not the
	/// banner has arrived.
	/// </summary>
	void Start () {
		//start the banner loading process
		StartCoroutine(getBanner());
		//start the timer
		StartCountDown(8);
	}
	
	/// <summary>
	/// The product name and version are escaped in place on the public fields, so each run of this
	/// coroutine escapes their current values again.
	/// </summary>
	IEnumerator getBanner(){
		//Replace the spaces of the product name with compatible code
		productName = WWW.EscapeURL(productName);
		productVersion = WWW.EscapeURL(productVersion);
		//define the banner URL (using the WWW Escaped URLs for product names with spaces and/or special characters. I.e: World of Warcraft = World+of+Warcraft Banner Url)
		string url = sdk + "banner.php?product="+productName+"&version="+productVersion;
		
		//start loading the banner
		WWW wwwResponse = new WWW(url);
		
		//wait until the banner is loaded
		yield return wwwResponse;
		
		//once the banner is loaded, assign the texture to the image of the constructed button
		bannerImage = wwwResponse.texture;
		
		// The banner button is only drawn once the request has finished without an error and
		// bannerReady is set.
		if(wwwResponse.isDone && string.IsNullOrEmpty(wwwResponse.error))
		{
			bannerReady = true;
			//once the banner is loaded, assign the texture to the image of the constructed button
			bannerImage = wwwResponse.texture;
		}
	}
	
	void OnGUI () {
			
		bannerButtonStyle = bannerGUISkin.GetStyle("BannerButton");
		skipButtonStyle = bannerGUISkin.GetStyle("SkipButton");
		
		//banner x pos and y pos
		int x = 0;
		int y = 0;
		//banner width and height
		int width = Screen.width;
		// The banner leaves a 100-pixel strip free at the bottom. For example, a 720-pixel-high
		// screen gives a 620-pixel banner.
		int height = Screen.height - 100;
		
		//draw the banner button
		if(bannerReady && GUI.Button(new Rect(x,y,width,height), bannerImage, bannerButtonStyle)){
			//if button onClick, launch the URL
			Application.OpenURL(launchURL);
		}
		
		// This is the only way off this scene. Tapping the banner opens the URL but does not move
		// on.
		if(showContinueButton){
			//if the timer is over, automatically load the game
			Application.LoadLevel("mainmenu");
		}
	}
	
	/**
	 * StartCountDown method is used to start the countdown
	 * It needs one param = seconds
	 **/
	public void StartCountDown(int seconds) {
		timeLeft = seconds;
		showCountDownTimer = true;
	}
	
	//this method is executed once per frame
	void Update () {
		if(showCountDownTimer){//if countdownTimer is active
			timeLeft-= Time.deltaTime;//substract to the time left, the number of seconds of the last frame.
			if(timeLeft <= 0){//check if time left reaches 0
				// This needs a GUIText component on the same GameObject.
				guiText.text = string.Empty;//if true set the onscreen text with an empty string
				showCountDownTimer = false;
				showContinueButton = true;
			}else{
				// The cast truncates, so 7.6 seconds shows "Continue in 7". Below one second the
				// last "Continue in 1" stays until the text is cleared.
				int seconds = (int) timeLeft;
				if(seconds > 0){
					guiText.text = "Continue in " + seconds;
				}
			}
		}
	}
}
