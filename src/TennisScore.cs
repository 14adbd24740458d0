/*
 * Keeps a tennis match score: points in the current game, games in each set, sets won, who serves
 * and from which side, and writes the score to an on-screen GUIText. StartNew resets everything.
 * Each point goes through WinInnings, which updates serve side, games, sets and the end of the
 * match, and UpdateScoreBoard redraws the text.
 */
using UnityEngine;

public class TennisScore 
{
	private const int maximumSet = 5;
	
	private int userSetWin;
	private int oppnentSetWin;
	
	private int[] userSetScore = new int[maximumSet];
	private int[] opponentSetScore = new int[maximumSet];
	
	private int currentSet;
	private GUIText scoreText;
	
	public int GamesToWinSet = 3;
	public int SetsToWin = 2;
	
	public int userScore { get; private set; }
	public int opponentScore { get; private set; }

    public TennisScore()
    {
        // Picks the HD text object only for landscape screens of at least 1920 by 1200.
        if (isHD())
        {
            scoreText = GameObject.Find("ScoreTextHD").gameObject.guiText;
        }
        else
        {
            scoreText = GameObject.Find("ScoreText").gameObject.guiText;
        }
    }


    private bool isHD()
    {
    	if (Screen.orientation ==ScreenOrientation.Landscape ||
    		    Screen.orientation == ScreenOrientation.LandscapeRight) {
        	if (Screen.width >=1920 &&
        	    Screen.height >=1200) {
            	return true;
        	}
    	}
    	return false;
    }
	
	public void StartNew(PlayerType startGame)
	{
		opponentScore = userScore = oppnentSetWin = userSetWin = 0;
		for (int i = 0; i < maximumSet; ++i) userSetScore[i] = opponentSetScore[i] = 0;
		currentSet = 0;
		InningerNow = startGame;
		RightInnings = true;
		GameEnded = false;
		Winner = PlayerType.None;
	}
	
	private string ToTennisGameScore(int wins, int oppwins)
	{
		// Points 0, 1 and 2 show as 0, 15 and 30; from 3 on it shows 40, or AD for a player above
		// 3 who leads, so 4-3 shows AD against 40 and 4-4 shows 40 for both.
		if (wins <= 2) return "" + wins * 15;
		if (wins > 3 && wins > oppwins) return "AD";
		return "40";
	}
	
	public void UpdateScoreBoard()
	{
    	scoreText.text = string.Empty;
    	// Zero points show as 00 rather than 0, and only the first three of the five set slots
    	// appear.
    	scoreText.text += "  Set     " + (userScore > 0 ? ToTennisGameScore(userScore, opponentScore) : "00") + 
					"   "  + (opponentScore > 0 ? ToTennisGameScore(opponentScore, userScore) : "00") + 
					"\n";
    	scoreText.text += "   1        " + userSetScore[0] +"     " + opponentSetScore[0] + "\n";
    	scoreText.text += "   2        " + userSetScore[1] +"     " + opponentSetScore[1] + "\n";
    	scoreText.text += "   3        " + userSetScore[2] +"     " + opponentSetScore[2] + "\n";
	}

	public void WinInnings(PlayerType playerType) // player win this innings
	{
		// The serve side switches on every point.
		RightInnings = !RightInnings;
		if (playerType == PlayerType.User) ++userScore; else ++opponentScore;
		
		// A game needs at least 4 points and a 2-point lead: 4-2 ends it, 4-3 does not. Points
		// then reset, serve passes to the other player and starts again from the right.
		if (Mathf.Max(userScore, opponentScore) >= 4 && Mathf.Abs(userScore-opponentScore) >= 2)
		{
			// set to null
			userScore = opponentScore = 0;
			InningerNow =  Helpful.PlayerVS(InningerNow);
			RightInnings = true;
			
			// add win
			if (playerType == PlayerType.User) ++userSetScore[currentSet];
			else ++opponentSetScore[currentSet];
			
			// check this set win
			if (userSetScore[currentSet] >= GamesToWinSet)
			{
				// A set needs GamesToWinSet games with no lead required. After a user set win
				// currentSet has already moved on, so the opponent check reads the new set's
				// score.
				++userSetWin; ++currentSet;
			}
			if (opponentSetScore[currentSet] >= GamesToWinSet)
			{
				++oppnentSetWin; ++currentSet;
			}
		}
		// check game win
		if (userSetWin >= SetsToWin) { GameEnded = true; Winner = PlayerType.User; }
		// Either side reaching SetsToWin sets ends the match and records the winner.
		if (oppnentSetWin >= SetsToWin) { GameEnded = true; Winner = PlayerType.Opponent; }
	}
	public bool RightInnings { get; private set; }
	
	public PlayerType InningerNow { get; private set; }
	
	public bool GameEnded { get; private set; }
	public PlayerType Winner { get; private set; }
}
