/*
 * Sets up a match scene and drives it each frame. Start spawns the user and opponent prefabs and
 * tunes them, then builds OneInnings and, outside training, a TennisScore. Update toggles pause
 * and advances the current point. When a point ends, Update reports the winner to the score, loads
 * the next scene if the game is over, and otherwise starts the next point with the server and side
 * the score gives.
 */
using System;
using UnityEngine;

public class Match : MonoBehaviour
{
	public GameObject[] playerPrefabs;
	public GUITexture PauseBackground;
	public GUITexture PauseButtonMainMenu;
	public GUITexture PauseBackToGame;

	private TennisScore score;
	private OneInnings oneInnings;

	private Pause pause;
	private ScreenTouch touchScreen;

	void Start()
	{
		pause = FindObjectOfType(typeof(Pause)) as Pause;
		touchScreen = FindObjectOfType(typeof(ScreenTouch)) as ScreenTouch;

		GameObject user = (GameObject)Instantiate(playerPrefabs[GameParameters.userIndex]);
		// The name must be set before Helpful.FindUser, and CameraMove also looks the object up by
		// this name.
		user.name = "User";
		Player p = Helpful.FindUser();
		p.playerType = PlayerType.User;
		p.StartManual();
		// The user's reach and movement are scaled up, and the opponent's are not.
		p.MoveSpeedFactor *= 1.5f;
		p.CanHitBackDistance *= 1.5f;
		p.CanHitHeight *= 1.5f;
		p.CanHitXZDistance *= 1.25f;

		GameObject opponent = (GameObject)Instantiate(playerPrefabs[GameParameters.opponentIndex]);
		opponent.name = "Opponent";
		p = Helpful.FindOpponent();
		p.playerType = PlayerType.Opponent;
		p.StartManual();

		oneInnings = new OneInnings();
		oneInnings.StartManual();
		// Training hides the score UI, never creates a score, and always has the opponent serve
		// from the right.
		if (GameParameters.gameMode == GameMode.Training)
		{
			p.OpponentsWaitingBeforeInnings *= 2;
			GameObject.Find("ScoreBoard").guiTexture.enabled = false;
			GameObject.Find("ScoreText").guiText.enabled = false;
			oneInnings.StartNew(PlayerType.Opponent, true);
			return;
		}

		if (GameParameters.gameMode == GameMode.Tournament)
			p.MultiplyPlayerParameters(GameParameters.levelFactor[GameParameters.currentOpponent]);

		score = new TennisScore();
		// Range(0, 2) on ints returns 0 or 1, which is cast to PlayerType to pick who serves
		// first.
		StartNewGame((PlayerType)UnityEngine.Random.Range(0, 2));
	}

	void Update()
	{
		// Pause toggles only while the MessageBox texture is hidden, and timeScale 0 stops all
		// deltaTime-based timers.
		if (Input.GetKeyDown(KeyCode.Escape) || pause.PauseClicked)
			if (!GameObject.Find("MessageBox").guiTexture.enabled)
				if (Time.timeScale == 1)
				{
					Time.timeScale = 0;
					PauseBackground.enabled = true;
					PauseButtonMainMenu.enabled = true;
					PauseBackToGame.enabled = true;
				}
				else
				{
					Time.timeScale = 1;
					PauseBackground.enabled = false;
					PauseButtonMainMenu.enabled = false;
					PauseBackToGame.enabled = false;
				}
		oneInnings.UpdateManual();
		if (GameParameters.gameMode == GameMode.Training)
		{
			if (oneInnings.Play && oneInnings.Ended)
				oneInnings.StartNew(PlayerType.Opponent, true);

			return;
		}

		score.UpdateScoreBoard();

		if (oneInnings.Play && oneInnings.Ended)
		{
			score.WinInnings(oneInnings.Winner);
			if (score.GameEnded)
			{
				if (GameParameters.gameMode == GameMode.Tournament)
				{
					// The opponent winning, or the user winning against opponent index 4, ends the
					// tournament; any other win advances to the next opponent.
					if (score.Winner == PlayerType.Opponent || GameParameters.currentOpponent == 4)
					{
						GameParameters.GameWinner = score.Winner;
						Application.LoadLevel("tournamentVictory");
					}
					else
					{
						GameParameters.currentOpponent++;
						Application.LoadLevel("tournamenttable");
					}
				}
				if (GameParameters.gameMode == GameMode.Single)
				{
					GameParameters.GameWinner = score.Winner;
					Application.LoadLevel("endgame");
				}
			}
			oneInnings.StartNew(score.InningerNow, score.RightInnings);
		}
	}

	public void StartNewGame(PlayerType beginner)
	{
		score.StartNew(beginner);
		oneInnings.StartNew(score.InningerNow, score.RightInnings);
	}
}
