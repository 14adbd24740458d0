/*
 * Drives the game through HostTest's scripted commands ("load", "tap", "wait", "click", "touch")
 * and checks two things: the texts drawn on screen, and the static fields that record overlays,
 * submitted scores, sign-in and missions. Service readiness and sign-in are switched by assigning
 * those statics between steps. Later assertions depend on the time that has built up from the
 * earlier waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests : HostTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this puts the shared statics back to a ready,
	/// signed-out, empty state before every test.
	/// </summary>
	public ServicesTests()
	{
		AGSClient.serviceReady = true;
		AGSPlayerClient.signedIn = false;
		AGSClient.ShownOverlays.Clear();
		AGSLeaderboardsClient.Scores.Clear();
		GiftizBinding.missionsReported = 0;
	}

	/// <summary>
	/// Needs an exact match against one drawn item's text, so a trailing space in the expected
	/// string matters.
	/// </summary>
	private static bool Shows(string text) { return Runtime.Drawn.Any(d => d.text == text); }

	[Fact]
	public void SignInOpensTheOverlayOnceTheServiceIsReady()
	{
		AGSClient.serviceReady = false;
		Run("load mainmenu", "tap ButtonSingIntoGameCircle", "wait 0.1");
		Assert.True(Shows("Amazon GameCircle is still initializing."));
		Assert.Empty(AGSClient.ShownOverlays);
		Run("click OK");
		// Clicking OK must close the dialog, so no "WARNING" text is drawn any more.
		Assert.False(Shows("WARNING"));

		AGSClient.serviceReady = true;
		Run("tap ButtonSingIntoGameCircle");
		Assert.Equal(new[] { "sign-in overlay" }, AGSClient.ShownOverlays);
		Assert.True(AGSPlayerClient.IsSignedIn());
	}

	[Fact]
	public void LeaderboardsAskToSignInFirst()
	{
		Run("load mainmenu", "tap ButtonLeaderBoardGameCircle", "wait 0.1");
		Assert.True(Shows("To access the leaderboards please sign into Amazon GameCircle."));
		Run("click OK");
		Assert.False(Shows("WARNING"));

		Run("tap ButtonSingIntoGameCircle", "tap ButtonLeaderBoardGameCircle");
		Assert.Equal(new[] { "sign-in overlay", "leaderboards overlay" }, AGSClient.ShownOverlays);
	}

	[Fact]
	public void PlayingEarnsExperienceThatIsSavedAndSubmitted()
	{
		AGSPlayerClient.signedIn = true;
		Run("load playgame");
		Find<LeaderBoardCalc>().showDebugWindow = true;
		// At 59.9 s no XP is shown; at 60.1 s the first 10 XP appears and is submitted under
		// leaderboard "1".
		Run("wait 59.9");
		Assert.False(Shows("XP 10"));
		Run("wait 0.2");
		Assert.True(Shows("XP 10"));
		Assert.True(Shows("SUBMIT SCORE SUCESS "));
		Assert.Equal(10, AGSLeaderboardsClient.Scores["1"]);
		// About 3 s later the XP text is gone again.
		Run("wait 3");
		Assert.False(Shows("XP 10"));

		AGSPlayerClient.signedIn = false;
		// The clock is now at about 180.1 s. The award still happens while signed out, but the
		// submit is refused.
		Run("wait 117");
		Assert.True(Shows("XP 20"));
		Assert.True(Shows("PLAYER NOT SIGNED IN"));
		AGSClient.serviceReady = false;
		Run("wait 120");
		Assert.True(Shows("SERVICE NOT READY"));
		// Both later submits failed, so the stored score stays at the first 10.
		Assert.Equal(10, AGSLeaderboardsClient.Scores["1"]);

		// The count is read after a restart, so it must have been written to PlayerPrefs.
		Start(false);
		Assert.Equal(3, PlayerPrefs.GetInt("NumberOfGamesPlayed"));
	}

	[Fact]
	public void TheMenuSavesThePreferences()
	{
		PlayerPrefs.SetInt("NoAddsItemPurchased", 1);
		Run("load mainmenu", "wait 0.1");
		Start(false);
		Assert.Equal(1, PlayerPrefs.GetInt("NoAddsItemPurchased"));
	}

	[Fact]
	public void TheRewardsMissionIsReportedOnceOnTheSixthSwipeInReach()
	{
		GameParameters.userIndex = 0;
		GameParameters.opponentIndex = 3;
		Run("load playgame");
		Host.Frames(1);
		Player user = Helpful.FindUser();
		int swings = 0;
		bool swinging = false;
		while (swings < 8 && Scene == "playgame")
		{
			// A touch is sent only on the frame where game time crosses a multiple of 2, so about
			// once every 2 seconds.
			if (Runtime.GameTime % 2 < Runtime.FrameStep) Run("touch 640 400");
			Host.Frames(1);
			// A swing is counted on the rising edge of IsHitting, not on every frame it stays set.
			if (user.IsHitting && !swinging) swings++;
			swinging = user.IsHitting;
			// The check runs on every frame: nothing is reported before the sixth swing, and
			// exactly one report is made from then on.
			Assert.Equal(swings >= 6 ? 1 : 0, GiftizBinding.missionsReported);
		}
		Assert.Equal(8, swings);
	}
}
