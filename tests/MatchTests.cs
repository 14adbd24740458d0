/*
 * Plays the court scene through the host's command strings and single frames, covering whole
 * matches, a tournament run, training tips, pause, the camera and the on-screen controls.
 * LoadCourt sets the mode and both picks before loading. PlayUntilTheCourtIsLeft keeps touching
 * until the scene changes. Since the winner is not fixed, WinnerText takes the expected caption
 * from GameParameters.GameWinner.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : HostTest
{
	private static Ball Ball { get { return Find<Ball>(); } }
	private static Player User { get { return Helpful.FindUser(); } }

	/// <summary>Loads a court and runs its first frame, so that the players stand on it.</summary>
	private static void LoadCourt(GameMode mode)
	{
		GameParameters.gameMode = mode;
		GameParameters.userIndex = 0;
		GameParameters.opponentIndex = 3;
		Run("load playgame");
		Host.Frames(1);
	}

	/// <summary>Plays on, touching the screen every two seconds, until the court is left.</summary>
	private static void PlayUntilTheCourtIsLeft()
	{
		// The loop stops after 1000 rounds at most; StartsWith also matches the playgame_stadium
		// scene names.
		for (int i = 0; i < 1000 && Scene.StartsWith("playgame"); i++)
			Run("touch 640 400", "wait 2");
	}

	private static string WinnerText(string user, string opponent)
	{
		return GameParameters.GameWinner == PlayerType.User ? user : opponent;
	}

	[Fact]
	public void ASingleMatchIsPlayedToTheEndScreen()
	{
		LoadCourt(GameMode.Single);
		Assert.Equal("  Set     00   00", GameObject.Find("ScoreText").guiText.text.Split('\n')[0]);
		PlayUntilTheCourtIsLeft();
		Assert.Equal("endgame", Scene);
		Run("wait 0.1");
		Assert.Equal(WinnerText("Victory!", "You Lose!"), Find<EndGameMessage>().guiText.text);
	}

	[Fact]
	public void TheUserServesIntoTheDiagonalBoxAndReturnsTheOpponentsServeAlongTheSwipe()
	{
		LoadCourt(GameMode.Single);
		Find<Match>().StartNewGame(PlayerType.User);
		// With the user serving, a touch starts the serve: its animation plays on the next frame,
		// and the ball heads to the opponent once TimeAfterHitForInnings has passed, checked to
		// one decimal place.
		Run("touch 640 400");
		Host.Frames(1);
		Assert.True(User.animation.IsPlaying("innings"));
		float served = Runtime.GameTime;
		while (Ball.BallMovingTo != PlayerType.Opponent) Host.Frames(1);
		Assert.Equal(User.TimeAfterHitForInnings, Runtime.GameTime - served, 1);
		while (Ball.NumberFall == 0) Host.Frames(1);
		Assert.Equal("Ground", Ball.lastCollision);
		// The first bounce must be on the ground inside OpponentLittleRightField, the diagonal
		// box.
		Assert.True(TennisCourt.InRect(TennisCourt.OpponentLittleRightField, Ball.LastFallCoordiantes));

		Find<Match>().StartNewGame(PlayerType.Opponent);
		while (Ball.BallMovingTo != PlayerType.User) Host.Frames(1);
		// A swipe from (640, 200) to (1000, 700), rightward and up, must send the return more than
		// 1 right of and deeper than the middle of OpponentFieldForHit; the rect's y stands for
		// court z.
		Run("swipe 640 200 1000 700");
		while (Ball.BallMovingTo == PlayerType.User && Ball.NumberFall < 2) Host.Frames(1);
		Assert.Equal(PlayerType.Opponent, Ball.BallMovingTo);
		Assert.True(Ball.FallingPosition.x > TennisCourt.OpponentFieldForHit.center.x + 1);
		Assert.True(Ball.FallingPosition.z > TennisCourt.OpponentFieldForHit.center.y + 1);
	}

	[Fact]
	public void ATournamentMovesOnAfterAWinAndEndsAfterTheFifthOrALoss()
	{
		GameParameters.gameMode = GameMode.Tournament;
		GameParameters.oppIndex = new[] { 1, 2, 3, 4, 5 };
		GameParameters.currentOpponent = 3;
		// Round 3 of oppIndex is character 4, and after the table's wait and a frame of the court
		// the opponent's reach is 2 times levelFactor[3].
		Run("load tournamenttable", "wait 3.1", "wait 0.1");
		Assert.Equal(4, GameParameters.opponentIndex);
		Assert.Equal(2f * GameParameters.levelFactor[3], Helpful.FindOpponent().CanHitXZDistance, 4);
		PlayUntilTheCourtIsLeft();
		// A win returns to the table with currentOpponent 4, the last round, which is then played
		// as well; a loss in either round goes straight to tournamentVictory.
		if (Scene == "tournamenttable")
		{
			Assert.Equal(4, GameParameters.currentOpponent);
			Run("wait 3.1");
			PlayUntilTheCourtIsLeft();
		}
		Assert.Equal("tournamentVictory", Scene);
		Run("wait 0.1");
		Assert.Equal(WinnerText("Champion!", "Defeated!"), Find<TournamentVictory>().guiText.text);
	}

	[Fact]
	public void TrainingShowsTheSixTipsOneARallyAndPausesForEach()
	{
		LoadCourt(GameMode.Training);
		Assert.False(GameObject.Find("ScoreBoard").guiTexture.enabled);
		string[] tips = new string[7];
		int shown = 0, serves = 0;
		bool serving = false;
		// A serve is counted on the frame the opponent's innings animation starts; eight serves
		// bound the loop.
		while (serves < 8)
		{
			Player opponent = Helpful.FindOpponent();
			if (opponent.animation.IsPlaying("innings") && !serving) serves++;
			serving = opponent.animation.IsPlaying("innings");
			if (GameObject.Find("MessageBox").guiTexture.enabled)
			{
				// While a tip shows, time stands still; ButtonOk restarts it and hides itself.
				Assert.Equal(0, Time.timeScale);
				tips[shown++] = GameObject.Find("MessageBoxText").guiText.text;
				Run("tap ButtonOk");
				Assert.Equal(1, Time.timeScale);
				Assert.False(GameObject.Find("ButtonOk").guiTexture.enabled);
			}
			Host.Frames(1);
		}
		Assert.Equal(6, shown);
		Assert.Equal(6, tips.Distinct().Count(t => t != null));
	}

	[Fact]
	public void PauseStopsTheGameAndOffersTheWayBack()
	{
		LoadCourt(GameMode.Single);
		// The main-menu button is hidden until pause, so tapping it first leaves the match
		// running.
		Run("tap PauseButtonMainMenu", "wait 0.1");
		Assert.Equal("playgame", Scene);
		Run("tap Pause", "wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(GameObject.Find("PauseBackground").guiTexture.enabled);
		Run("tap Pause", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.Find("PauseButtonBackToGame").guiTexture.enabled);
		Run("key Escape");
		Assert.Equal(0, Time.timeScale);
		Run("tap PauseButtonBackToGame");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.Find("PauseBackground").guiTexture.enabled);
		Run("key Escape", "tap PauseButtonMainMenu");
		Assert.Equal("mainmenu", Scene);
		Assert.Equal(1, Time.timeScale);

		// In training, Escape still stops time but shows no pause background.
		LoadCourt(GameMode.Training);
		Run("key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.False(GameObject.Find("PauseBackground").guiTexture.enabled);
	}

	[Fact]
	public void TheCameraFollowsTheUserWithinItsSpeedAndStandsStillWithoutOne()
	{
		LoadCourt(GameMode.Single);
		CameraMove cameraMove = Find<CameraMove>();
		Vector3 before = cameraMove.transform.position;
		Host.Frames(1);
		Vector3 user = User.transform.position;
		// need is where the camera heads: the user's x and z scaled by factor, with z pulled back
		// by beginZ and the height kept.
		Vector3 need = new Vector3(user.x * cameraMove.factor.x, before.y, user.z * cameraMove.factor.y - cameraMove.beginZ);
		Vector3 step = cameraMove.transform.position - before;
		// In one frame z moves by speed.y times the frame step, or by less when the camera is
		// nearer than that; with speed 4 from Scenes that is at most 4 units a second.
		Assert.Equal(Math.Min(cameraMove.speed.y * Runtime.FrameStep, Math.Abs(need.z - before.z)), Math.Abs(step.z), 4);
		Assert.True(Math.Abs(need.z - cameraMove.transform.position.z) < Math.Abs(need.z - before.z));

		Run("load playgame");
		// With Match disabled straight after loading, one frame puts the camera exactly at
		// normalPosition instead of stepping toward it.
		Find<Match>().enabled = false;
		Find<CameraMove>().transform.position = new Vector3(3, 3, 3);
		Host.Frames(1);
		Assert.Equal(Find<CameraMove>().normalPosition, Find<CameraMove>().transform.position);
	}

	private static void Hold(Vector2 position, TouchPhase phase)
	{
		Runtime.Touches = new[] { new UnityEngine.Touch { position = position, phase = phase } };
		Host.Frames(1);
	}

	[Fact]
	public void OnScreenButtonsReportTheirFirstFrameAndTheJoystickItsClampedAxes()
	{
		LoadCourt(GameMode.Single);
		AndroidButtons buttons = Find<AndroidButtons>();
		Vector2 shot = buttons.ShotLob.GetScreenRect().center;
		Hold(shot, TouchPhase.Began);
		// A shot button reads true only on the frame its touch begins.
		Assert.True(buttons[AndroidButton.ShotLob]);
		Assert.False(buttons[AndroidButton.ShotFast]);
		Hold(shot, TouchPhase.Stationary);
		Assert.False(buttons[AndroidButton.ShotLob]);

		Vector2 centre = buttons.MovementBackground.GetScreenRect().center;
		// Axes are measured against half the background's width in screen fractions: the 0.2 from
		// Scenes gives a radius of 0.1, so 0.05 of the screen width reads 0.5.
		float radius = buttons.MovementBackground.transform.localScale.x / 2;
		Hold(centre, TouchPhase.Began);
		Hold(centre + new Vector2(0.05f * Screen.width, 0), TouchPhase.Moved);
		Assert.Equal(0.05f / radius, buttons.AxisHorizontal, 4);
		// A drag a full screen height down clamps the vertical axis to -1 and holds the knob one
		// radius below the background's centre.
		Hold(centre + new Vector2(0, -Screen.height), TouchPhase.Moved);
		Assert.Equal(-1, buttons.AxisVertical, 4);
		Assert.Equal(0, buttons.AxisHorizontal, 4);
		Assert.Equal(buttons.MovementBackground.transform.position.y - radius, buttons.MovementCenter.transform.position.y, 4);
		Hold(centre, TouchPhase.Ended);
		Assert.Equal(0, buttons.AxisVertical);
		Assert.Equal(buttons.MovementBackground.transform.position.x, buttons.MovementCenter.transform.position.x);
		Assert.Equal(buttons.MovementBackground.transform.position.y, buttons.MovementCenter.transform.position.y);

		// A cancelled finger lets go as a lifted one does, and one before the steering finger
		// shifts its index.
		Hold(centre, TouchPhase.Began);
		Hold(centre + new Vector2(0, 0.05f * Screen.height), TouchPhase.Canceled);
		Assert.Equal(0, buttons.AxisVertical);
		Assert.Equal(buttons.MovementBackground.transform.position.y, buttons.MovementCenter.transform.position.y);
		Runtime.Touches = new[] { new UnityEngine.Touch { position = shot, phase = TouchPhase.Began }, new UnityEngine.Touch { position = centre, phase = TouchPhase.Began } };
		Host.Frames(1);
		Runtime.Touches = new[] { new UnityEngine.Touch { position = shot, phase = TouchPhase.Canceled }, new UnityEngine.Touch { position = centre, phase = TouchPhase.Stationary } };
		Host.Frames(1);
		// The steering finger is now the only touch, at index 0 instead of 1, and it still steers.
		Hold(centre + new Vector2(0.05f * Screen.width, 0), TouchPhase.Moved);
		Assert.Equal(0.05f / radius, buttons.AxisHorizontal, 4);
	}
}
