/*
 * Draws the stadium picker and keeps the start button in step with it. Start looks up the
 * ButtonStartPlay on the "ButtonContinue" object, so that object must exist when this component
 * starts. Each OnGUI pass draws one centred button showing stadium 0 to 3, with locked artwork
 * when isProEdition is false. Each click advances the stadium and passes the matching scene name
 * and the edition flag to setStadium.
 */
using UnityEngine;

public class GUITapStadium : MonoBehaviour {

	public GUISkin skinHighRes;
	public GUISkin skinLowRes;
	
	public Texture2D stadium1Texture;
	public Texture2D stadium2Texture;
	public Texture2D stadium3Texture;
	public Texture2D stadium4Texture;

	public Texture2D stadiumLock1Texture;
	public Texture2D stadiumLock2Texture;
	public Texture2D stadiumLock3Texture;
	public Texture2D stadiumLock4Texture;

	/// <summary>
	/// Ranges from 0 to 3. ButtonStartPlay is only updated on a click, so until the first click it
	/// keeps its own defaults, which name the same "playgame" scene as stadium 0.
	/// </summary>
	private int stadiumPlayer=0;
	private GameObject btnOBJ;
	private ButtonStartPlay ButtonStartPlayCS;
    public bool isProEdition = true;

	// Use this for initialization
	void Start () 
	{
		btnOBJ = GameObject.Find("ButtonContinue");
		ButtonStartPlayCS=btnOBJ.gameObject.GetComponent<ButtonStartPlay>();
	}
	
    /// <summary>
    /// Uses the same rule as the character picker: landscape and at least 1920 by 1200 pixels.
    /// </summary>
    private bool isHD()
    {
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            if (Screen.width >=1920 && Screen.height >= 1200)
            {
                return true;
            }
        }
        return false;
    }
	void OnGUI()
	{
        if (isHD())
            GUI.skin = skinHighRes;
        else
            GUI.skin = skinLowRes;
		
		const int big_part=20;
		int box_size=390;
		int box_header_height=60;
		
		if (isHD())
		{
			box_size*=2;
			box_header_height*=2;
		}
		
		int box_user_pos_x=Screen.width/2-box_size;
		int box_user_pos_y=Screen.height/2-box_size/2-big_part;

		int box_opponent_pos_x=box_user_pos_x+box_size+big_part;
		
		Texture2D tex=stadium1Texture;

        if (isProEdition == false) {
            if (stadiumPlayer == 0) tex = stadiumLock1Texture;
            else if (stadiumPlayer == 1) tex = stadiumLock2Texture;
            else if (stadiumPlayer == 2) tex = stadiumLock3Texture;
            else if (stadiumPlayer == 3) tex = stadiumLock4Texture;
        }
        else {
            if (stadiumPlayer == 0) tex = stadium1Texture;
            else if (stadiumPlayer == 1) tex = stadium2Texture;
            else if (stadiumPlayer == 2) tex = stadium3Texture;
            else if (stadiumPlayer == 3) tex = stadium4Texture;
        }
		
		GUIStyle style_ball = new GUIStyle();
		
		GUI.Box (new Rect(Screen.width/2-box_size/2-40, box_user_pos_y-box_header_height,box_size+80,box_header_height), "Stadium");
		if (GUI.Button(new Rect(Screen.width/2-box_size/2, box_user_pos_y,box_size,box_size), tex)) 
		{
			stadiumPlayer++;
			if (stadiumPlayer>3)
				stadiumPlayer=0;
			
			// Without the pro edition every choice maps to "playgame", so the locked stadiums only
			// change the picture. With the pro edition the click wraps from 3 to 0, and stadiums 0
			// to 3 map to "playgame" and then "playgame_stadium2" through "playgame_stadium4".
			if (isProEdition == false)
            {
                ButtonStartPlayCS.setStadium("playgame", isProEdition);
            }
            else if (stadiumPlayer == 0)
            {
                ButtonStartPlayCS.setStadium("playgame", isProEdition);
            }
            else if (stadiumPlayer == 1)
            {
                ButtonStartPlayCS.setStadium("playgame_stadium2", isProEdition);
            }
            else if (stadiumPlayer == 2)
            {
                ButtonStartPlayCS.setStadium("playgame_stadium3", isProEdition);
            }
            else if (stadiumPlayer == 3)
            {
                ButtonStartPlayCS.setStadium("playgame_stadium4", isProEdition);
            }
		}
	}
}
