/*
 * Draws the character picker with immediate-mode GUI and hands the picks to GameParameters. Each
 * OnGUI pass picks the skin and box size from the screen. It then draws one portrait button in
 * tournament mode, or a player and an opponent button otherwise, and clicking a portrait cycles
 * its index through 0 to 5. PressAction is called from outside; it copies the indexes into
 * GameParameters and loads the next scene, so the selection lives only in this component's fields
 * until then.
 */
using UnityEngine;

public class GUITap : MonoBehaviour {

	public GUISkin skinHighRes;
	public GUISkin skinLowRes;
	
	public Texture2D girl1Texture;
	public Texture2D boy1Texture;
	public Texture2D girl2Texture;
	public Texture2D boy2Texture;
	public Texture2D girl3Texture;
	public Texture2D boy3Texture;


	/// <summary>
	/// In the texture chains of OnGUI, indexes 0 to 5 map to girl1, boy1, girl2, boy2, girl3 and
	/// boy3, in that order.
	/// </summary>
	private int indexPlayer=0;
	private int indexOpponent=3;

	private GameObject message_title;
	private Texture2D message_title_texture;

	// Use this for initialization
	void Start () {
	
		
	}
	
    /// <summary>
    /// The screen counts as high resolution only in landscape with at least 1920 by 1200 pixels; a
    /// portrait screen of any size falls back to the low-resolution skin.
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
			// In high resolution the box grows from 390 to 780 pixels and the header from 60 to
			// 120.
			box_size*=2;
			box_header_height*=2;
		}
		
		// The player box ends at the screen centre and the opponent box starts 20 pixels past it.
		// On a 1280 by 720 screen with a box of 390, x is 250 and 660, and y is 360 - 195 - 20 =
		// 145.
		int box_user_pos_x=Screen.width/2-box_size;
		int box_user_pos_y=Screen.height/2-box_size/2-big_part;

		int box_opponent_pos_x=box_user_pos_x+box_size+big_part;
		int header_width=box_size*3+big_part;		
		int region_select_header=box_size+box_size/2+big_part;
		
		Texture2D tex=boy1Texture;
		Texture2D tex2=girl1Texture;

        if (indexPlayer == 0) tex = girl1Texture;
        else if (indexPlayer == 1) tex = boy1Texture;
        else if (indexPlayer == 2) tex = girl2Texture;
        else if (indexPlayer == 3) tex = boy2Texture;
        else if (indexPlayer == 4) tex = girl3Texture;
        else if (indexPlayer == 5) tex = boy3Texture;

        if (indexOpponent == 0) tex2 = girl1Texture;
        else if (indexOpponent == 1) tex2 = boy1Texture;
        else if (indexOpponent == 2) tex2 = girl2Texture;
        else if (indexOpponent == 3) tex2 = boy2Texture;
        else if (indexOpponent == 4) tex2 = girl3Texture;
        else if (indexOpponent == 5) tex2 = boy3Texture;
		
		// Tournament mode shows only the player's portrait, centred; the opponents are filled in
		// by PressAction rather than picked.
		if (GameParameters.gameMode==GameMode.Tournament)
		{
			GUI.Box (new Rect(Screen.width/2-box_size/2-40, box_user_pos_y-box_header_height,box_size+80,box_header_height), "Tournament");
			if (GUI.Button(new Rect(Screen.width/2-box_size/2, box_user_pos_y,box_size,box_size), tex)) 
			{
				indexPlayer++;
				if (indexPlayer>5)
					indexPlayer=0;
			}

		}else{
			GUI.Box (new Rect(box_user_pos_x, box_user_pos_y-box_header_height,box_size,box_header_height), "Player");
			GUI.Box (new Rect(box_opponent_pos_x, box_user_pos_y-box_header_height,box_size,box_header_height), "Opponent");
			
			if (GUI.Button(new Rect(box_user_pos_x, box_user_pos_y,box_size,box_size), tex)) 
			{
				indexPlayer++;
				if (indexPlayer>=6)
					indexPlayer=0;
			}

			if (GUI.Button(new Rect(box_opponent_pos_x, box_user_pos_y,box_size,box_size), tex2)) 
			{
				indexOpponent++;
				if (indexOpponent>=6)
					indexOpponent=0;
			}
			
			string playerName="Sophia";

            if (indexPlayer == 0) playerName = "Sophia";
            else if (indexPlayer == 1) playerName = "Benjamin";
            else if (indexPlayer == 2) playerName = "Gabriella";
            else if (indexPlayer == 3) playerName = "Tyler";
            else if (indexPlayer == 4) playerName = "Naomi";
            else if (indexPlayer == 5) playerName = "Sebastian";

            string opponentName = "Sophia";

            if (indexOpponent == 0) opponentName = "Sophia";
            else if (indexOpponent == 1) opponentName = "Benjamin";
            else if (indexOpponent == 2) opponentName = "Gabriella";
            else if (indexOpponent == 3) opponentName = "Tyler";
            else if (indexOpponent == 4) opponentName = "Naomi";
            else if (indexOpponent == 5) opponentName = "Sebastian";
		}
	}

	public void PressAction()
	{
		GameParameters.userIndex=indexPlayer;
		if (GameParameters.gameMode==GameMode.Tournament)
		{
			// Fills oppIndex[0..4] with the five indexes other than the user's, in ascending
			// order; for userIndex 2 the slots become 0, 1, 3, 4, 5.
			for (int i=0;i<=5;i++)
			{
				if (i<GameParameters.userIndex)
					GameParameters.oppIndex[i]=i;
				
				if (i>GameParameters.userIndex)
					GameParameters.oppIndex[i-1]=i;				
			}
			
			GameParameters.currentOpponent=0;

            Application.LoadLevel("tournamenttable");
		}
		else
		{
			GameParameters.opponentIndex=indexOpponent;
            if (GameParameters.gameMode == GameMode.WarmUp) Application.LoadLevel("playgame");
            else Application.LoadLevel("stadiums");
		}
	}
}
