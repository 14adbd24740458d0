/*
 * Checks the tennis rules on a loaded court, with the user as character 0 and the opponent as 3.
 * Scoring runs on a fresh TennisScore, fed strings of point winners, and is read from the shared
 * ScoreText after each redraw. Single point decisions use a separate OneInnings: the ball's hit
 * and landing fields are set by hand, then one update is run. The last two tests instead let the
 * ball fly frame by frame with Match disabled.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchRulesTests : HostTest
{
	public MatchRulesTests()
	{
		GameParameters.userIndex = 0;
		GameParameters.opponentIndex = 3;
		Run("load playgame");
		// One frame after the load lets the court's scripts start before any test looks up the
		// ball or the players.
		Host.Frames(1);
	}

	private static Ball Ball { get { return Find<Ball>(); } }

	/// <summary>
	/// ScoreText shows whatever was written into it last, so the given score is redrawn first.
	/// </summary>
	private static string Board(TennisScore score)
	{
		score.UpdateScoreBoard();
		return GameObject.Find("ScoreText").guiText.text;
	}

	private static void Points(TennisScore score, string winners)
	{
		// Each 'u' is a point for the user and any other character one for the opponent, so "uoo"
		// reads 15 to 30.
		foreach (char c in winners) score.WinInnings(c == 'u' ? PlayerType.User : PlayerType.Opponent);
	}

	[Fact]
	public void ScoreCountsGamesSetsAndTheMatchAndMovesTheServe()
	{
		TennisScore score = new TennisScore();
		score.StartNew(PlayerType.User);
		Points(score, "uoo");
		Assert.False(score.RightInnings);
		Assert.StartsWith("  Set     15   30", Board(score));
		Points(score, "uo");
		Assert.StartsWith("  Set     30   40", Board(score));
		Points(score, "u");
		Assert.StartsWith("  Set     40   40", Board(score));
		Points(score, "u");
		Assert.StartsWith("  Set     AD   40", Board(score));
		Points(score, "o");
		Assert.StartsWith("  Set     40   40", Board(score));
		Assert.Equal(PlayerType.User, score.InningerNow);
		Points(score, "uu");
		Assert.Equal(PlayerType.Opponent, score.InningerNow);
		Assert.True(score.RightInnings);
		Assert.Contains("   1        1     0", Board(score));

		// Eight points are two more games, which take set 1 to three games to nil; row 2 then
		// appears at nil all and the match goes on.
		Points(score, "uuuuuuuu");
		Assert.Contains("   1        3     0", Board(score));
		Assert.Contains("   2        0     0", Board(score));
		Assert.False(score.GameEnded);
		// The opponent's game and two of the user's make set 2 two games to one, and the user's
		// next game ends the match.
		Points(score, "oooo" + "uuuu" + "uuuu");
		Assert.Contains("   2        2     1", Board(score));
		Assert.False(score.GameEnded);
		Points(score, "uuuu");
		Assert.True(score.GameEnded);
		Assert.Equal(PlayerType.User, score.Winner);
	}

	/// <summary>A point of its own beside the match's, started with the server given, then one
	/// decision after the setup has placed the ball.</summary>
	private static PlayerType Decide(OneInnings point, PlayerType server, Action setup)
	{
		// Starting again on each call lets one OneInnings decide several cases in a row.
		point.StartNew(server, true);
		setup();
		point.UpdateManual();
		return point.Winner;
	}

	private static void Landed(int bounces, float x, float z)
	{
		Ball.NumberFall = bounces;
		Ball.LastFallCoordiantes = new Vector3(x, 0, z);
	}

	/// <summary>
	/// Case by case: a second bounce at z -5 on the user's side gives the point to the opponent;
	/// the opponent's ball landing at x 6 is out, so the user wins; the user's ball landing at z
	/// 12.5 is out; the user striking twice in a row loses; and a return before the opponent's
	/// serve has bounced loses.
	/// </summary>
	[Fact]
	public void PointsAreLostByASecondBounceAShotOutADoubleHitOrAServeTakenEarly()
	{
		OneInnings point = new OneInnings();
		point.StartManual();

		Assert.Equal(PlayerType.Opponent, Decide(point, PlayerType.Opponent, () =>
		{
			Ball.HitTo(PlayerType.User, 0, 0);
			Ball.NumberFallFromInnings = 1;
			Landed(2, 0, -5);
		}));
		Assert.Equal(PlayerType.User, Decide(point, PlayerType.Opponent, () =>
		{
			Ball.HitTo(PlayerType.User, 0, 0);
			Ball.NumberFallFromInnings = 1;
			Landed(1, 6, -5);
		}));
		Assert.Equal(PlayerType.Opponent, Decide(point, PlayerType.Opponent, () =>
		{
			Ball.HitTo(PlayerType.Opponent, 0, 0);
			Ball.NumberFallFromInnings = 1;
			Landed(1, 0, 12.5f);
		}));
		Assert.Equal(PlayerType.Opponent, Decide(point, PlayerType.Opponent, () =>
		{
			Ball.HitTo(PlayerType.Opponent, 0, 0);
			Ball.HitTo(PlayerType.Opponent, 0, 0);
			Ball.NumberFallFromInnings = 1;
		}));
		Assert.Equal(PlayerType.Opponent, Decide(point, PlayerType.Opponent, () =>
		{
			Ball.HitForInnings(PlayerType.Opponent, true);
			Ball.HitTo(PlayerType.Opponent, 0, 0);
			Ball.NumberFallFromInnings = 0;
		}));
	}

	/// <summary>
	/// Trace: the user's first serve last touches the Grid and lands at x -2, which leaves the
	/// point open. After 61 more updates the second serve is set, and that serve landing at x 2
	/// gives the point to the opponent. On a fresh point, a serve landing at x -2 whose setup names
	/// no Grid stays open on the first serve.
	/// </summary>
	[Fact]
	public void AFaultyServeIsServedAgainOnceThenLosesThePoint()
	{
		OneInnings point = new OneInnings();
		point.StartManual();
		Assert.Equal(PlayerType.None, Decide(point, PlayerType.User, () =>
		{
			Ball.HitForInnings(PlayerType.User, true);
			Ball.lastCollision = "Grid";
			Landed(1, -2, 3);
		}));
		for (int i = 0; i < 61; i++) point.UpdateManual();
		Assert.Equal(2, point.Service);

		Ball.HitForInnings(PlayerType.User, true);
		Landed(1, 2, 3);
		point.UpdateManual();
		Assert.Equal(PlayerType.Opponent, point.Winner);

		Assert.Equal(PlayerType.None, Decide(point, PlayerType.User, () =>
		{
			Ball.HitForInnings(PlayerType.User, true);
			Landed(1, -2, 3);
		}));
		Assert.Equal(1, point.Service);
	}

	[Fact]
	public void ABallStruckTowardAPointLandsThere()
	{
		// With the Grid gone, the flight from z -10 into the far half meets only the ground.
		UnityEngine.Object.Destroy(GameObject.Find("Grid"));
		Find<Match>().enabled = false;
		Ball.transform.position = new Vector3(1, 1, -10);
		Ball.HitTo(PlayerType.Opponent, 1, 0);
		while (Ball.lastCollision != "Ground") Host.Frames(1);
		Assert.True(Helpful.XZDist(Ball.FallingPosition, Ball.transform.position) < 0.1f);
		Assert.True(Ball.FallingPosition.z > 0);
	}

	[Fact]
	public void TheOpponentsShotsLandInTheUsersHalf()
	{
		Find<Match>().enabled = false;
		Helpful.FindUser().transform.position = new Vector3(1, 0, -3);
		Helpful.FindOpponent().transform.position = new Vector3(0, 0, 3);
		for (int i = 0; i < 60; i++)
		{
			// Each of the sixty shots starts from the same cleared state; a landing at z 0 or
			// beyond fails, and the message gives its point.
			Ball.Clear();
			Ball.transform.position = new Vector3(0, 1, 3);
			Ball.HitTo(PlayerType.User, 1, 1);
			Assert.True(Ball.FallingPosition.z < 0, "lands at " + Ball.FallingPosition);
		}
	}
}
