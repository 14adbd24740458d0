/*
 * Counts games played and submits experience to a GameCircle leaderboard. In the mainmenu scene
 * Start only saves PlayerPrefs. In any scene whose name contains "playgame" it schedules
 * updateScore after invokeRepeatingTime seconds, then every invokeRepeatingRepeatRate seconds.
 * Each call raises the stored game count, sets xp to ten times it and shows an XP banner that a
 * coroutine hides three seconds later. It submits xp only when the service is ready and the player
 * is signed in. The checks and submit callbacks write debugMsg, which OnGUI shows only when
 * showDebugWindow is set.
 */
using UnityEngine;
using System.Collections;

public class LeaderBoardCalc : MonoBehaviour {
 
 public GUISkin guiskin;
 string debugMsg = "DEBUG WINDOW";
 private bool showXPAcomplishWindow;
 private int xp;
 public bool showDebugWindow;
 public int invokeRepeatingTime = 60;
 public int invokeRepeatingRepeatRate = 120;
	
	void Start () {
		Debug.Log("*" + Application.loadedLevelName + "*");
	 	//First scene - Save preferences
	 	if(Application.loadedLevelName == "mainmenu"){
		 	PlayerPrefs.Save();
	 	}
	 	
	 	//if playing
	 	if(Application.loadedLevelName.Contains("playgame")){
		 	InvokeRepeating("updateScore", invokeRepeatingTime, invokeRepeatingRepeatRate);
	 	}
	 	
	}
	
	void updateScore () {
		//Update number of total games played
	 	int totalGamesTemp = PlayerPrefs.GetInt("NumberOfGamesPlayed") + 1;
	 	PlayerPrefs.SetInt("NumberOfGamesPlayed", totalGamesTemp);
 	    PlayerPrefs.Save();
 	   
 	   // Example: a stored count of 4 becomes 5, so xp is 50.
 	   xp = (PlayerPrefs.GetInt("NumberOfGamesPlayed") * 10);
		showXPAcomplishWindow = true;
		
		//If service not ready don-t proceed
	    if (AGSClient.IsServiceReady())
	    {
	        //If player not signed in don-t proceed
	        if (AGSPlayerClient.IsSignedIn())
	        {
		        //This are events handdlers
		        AGSLeaderboardsClient.SubmitScoreSucceededEvent -= submitScoreSucceeded;
		        // Removing before adding leaves each handler subscribed once, even though
		        // updateScore runs repeatedly.
		        AGSLeaderboardsClient.SubmitScoreSucceededEvent += submitScoreSucceeded;
	            AGSLeaderboardsClient.SubmitScoreFailedEvent -= submitScoreFailed;
	            AGSLeaderboardsClient.SubmitScoreFailedEvent += submitScoreFailed;
	            
		        AGSLeaderboardsClient.SubmitScore("1",xp);

	        }
	        else
	        {
				debugMsg = "PLAYER NOT SIGNED IN";
	        }
	    }else{
			debugMsg = "SERVICE NOT READY";
	    }
	    
	    StartCoroutine(HideXPAcomplishWindow(3f));
	}
	
	/// <summary>
	/// Detaches the handlers so the static events stop calling this component after it is
	/// destroyed.
	/// </summary>
	void OnDestroy () {
		AGSLeaderboardsClient.SubmitScoreSucceededEvent -= submitScoreSucceeded;
		AGSLeaderboardsClient.SubmitScoreFailedEvent -= submitScoreFailed;
	}
	
	void submitScoreSucceeded(string leaderboardId){
		debugMsg = "SUBMIT SCORE SUCESS ";
	}
	
	void submitScoreFailed(string leaderboardId, string error){
		debugMsg = "SUBMIT SCORE FAIL ";
	}

    IEnumerator HideXPAcomplishWindow(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		showXPAcomplishWindow = false;
	}
	
	void OnGUI() {
		
		
		GUI.skin = guiskin;
		
		if(showXPAcomplishWindow){
			// A 300 by 50 pixel button centred at the top shows the XP; clicking it does nothing.
			int w = 300;
		 	int h = 50;
			//draw the window
		 	if(GUI.Button(new Rect(Screen.width / 2 - w / 2, 1, w, h), "XP " + xp)){
		 	}
		}
		
		if(showDebugWindow){
			int w = 400;
		 	int h = 100;
			//draw the window
		 	if(GUI.Button(new Rect(Screen.width / 2 - w / 2, Screen.height - h, w, h), debugMsg)){
		 	}
		}
	

	}
	
}
