/*
 * Steps through the menu screens by loading scenes, tapping scene objects and clicking drawn GUI
 * controls by text or screen point. It then checks the scene reached, GameParameters, PlayerPrefs
 * and the URLs opened. Drawn reads back the texts of recorded controls of one kind. StorePage
 * learns the store URL through Warm up so that other tests can compare against it. The banner test
 * runs a one-request HTTP server on a free loopback port.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
	private static string[] Drawn(string kind) { return Runtime.Drawn.Where(d => d.kind == kind).Select(d => d.text).ToArray(); }

	/// <summary>The one URL that Warm up's Buy Now opens, the store page; the opened URLs are emptied after.</summary>
	private static string StorePage()
	{
		Run("load mainmenu", "tap ButtonWarmUp", "wait 0.1", "click Buy Now");
		// Single fails unless exactly one URL was opened; clearing the list afterwards leaves it
		// to the calling test.
		string url = Runtime.OpenedUrls.Single();
		Runtime.OpenedUrls.Clear();
		return url;
	}

	[Fact]
	public void BannerAsksTheServerShowsTheCountdownAndMovesOnToTheMenu()
	{
		// Port 0 lets the system pick a free port, which is read back for the banner's sdk
		// address.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// The server accepts one connection, keeps its request line, answers 200 with a two-byte
		// body and closes.
		Task<string> request = Task.Run(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				NetworkStream stream = client.GetStream();
				string line = new StreamReader(stream).ReadLine();
				stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
				return line;
			}
		});
		PELMERIABanner banner = Find<PELMERIABanner>();
		banner.sdk = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/sdk/";
		string query = "product=" + WWW.EscapeURL(banner.productName) + "&version=" + WWW.EscapeURL(banner.productVersion);
		// Up to 300 frames with 5 ms pauses give the real request time to be answered; the loop
		// ends as soon as any button is drawn.
		for (int i = 0; i < 300 && Drawn("button").Length == 0; i++) { Host.Frames(1); Thread.Sleep(5); }
		listener.Stop();

		Assert.Equal("GET /sdk/banner.php?" + query + " HTTP/1.1", request.Result);
		Assert.StartsWith("Continue in ", banner.guiText.text);
		// A click at (640, 300) must open launchURL; eight seconds later the countdown has moved
		// on to the main menu.
		Run("click 640 300");
		Assert.Equal(new[] { banner.launchURL }, Runtime.OpenedUrls);
		Run("wait 8");
		Assert.Equal("mainmenu", Scene);
	}

	[Fact]
	public void SingleSetsItsModeAndOpensThePicker()
	{
		// Setting Tournament first shows that the button itself sets Single.
		GameParameters.gameMode = GameMode.Tournament;
		Run("load mainmenu", "tap ButtonSingle");
		Assert.Equal(GameMode.Single, GameParameters.gameMode);
		Assert.Equal("selectplayer", Scene);
	}

	[Fact]
	public void TournamentOpensThePickerInTheFullEditionAndTheStoreOtherwise()
	{
		string store = StorePage();
		Run("load mainmenu", "tap ButtonTournament");
		Assert.Equal(GameMode.Tournament, GameParameters.gameMode);
		Assert.Equal("selectplayer", Scene);

		Run("load mainmenu");
		// Without the full edition the menu stays put and only the store page opens.
		Find<ButtonTournament>().isProEdition = false;
		Run("tap ButtonTournament");
		Assert.Equal("mainmenu", Scene);
		Assert.Equal(store, Runtime.OpenedUrls.Single());
	}

	[Fact]
	public void WarmUpOnlyOffersTheFullVersion()
	{
		Run("load mainmenu", "tap ButtonWarmUp", "wait 0.1");
		Assert.Contains("Purchase Full Version", Drawn("label"));
		// Buy Now opens one URL and leaves the dialog up; Not Now closes it, so nothing is drawn,
		// and the menu stays in Single mode.
		Run("click Buy Now", "wait 0.1");
		Assert.Single(Runtime.OpenedUrls);
		Assert.Contains("Not Now", Drawn("button"));
		Run("click Not Now", "wait 0.1");
		Assert.Empty(Runtime.Drawn);
		Assert.Equal("mainmenu", Scene);
		Assert.Equal(GameMode.Single, GameParameters.gameMode);
	}

	[Fact]
	public void MoreAppsAndBack()
	{
		Run("load mainmenu", "tap ButtonGoWebPage");
		Assert.Equal("moreapps", Scene);
		Run("tap ButtonBack");
		Assert.Equal("mainmenu", Scene);
	}

	[Fact]
	public void AHeldTouchGrowsTheButtonAndShowsItsHoverTexture()
	{
		Run("load mainmenu", "wait 0.1");
		Transform button = GameObject.Find("ButtonSingle").transform;
		Vector3 size = button.localScale;
		Vector2 centre = button.guiTexture.GetScreenRect().center;
		// Three frames of a held touch, beginning and then stationary, grow the button to 1.3
		// times its size and show the hover texture; a short wait restores both.
		for (int i = 0; i < 3; i++)
		{
			Runtime.Touches = new[] { new UnityEngine.Touch { position = centre, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary } };
			Host.Frames(1);
		}
		Assert.Equal(size.x * 1.3f, button.localScale.x, 5);
		Assert.Equal("ButtonSingleHover", button.guiTexture.texture.name);
		Run("wait 0.1");
		Assert.Equal(size, button.localScale);
		Assert.Equal("ButtonSingle", button.guiTexture.texture.name);
	}

	[Fact]
	public void TheMenuCharacterWalks()
	{
		Run("load mainmenu", "wait 2");
		Assert.True(GameObject.Find("Character").animation.IsPlaying("walk"));
	}

	[Fact]
	public void PickerCyclesThePicturesAndContinueStoresThePicks()
	{
		Run("load selectplayer", "wait 0.1");
		Assert.Equal(new[] { "girl1", "boy2" }, Drawn("button"));
		// Clicking girl1 moves the user to boy1, and six clicks at (800, 300) take the opponent
		// round all six pictures back to boy2, so the picks are 1 and 3.
		Run("click girl1");
		for (int i = 0; i < 6; i++) Run("click 800 300");
		Run("wait 0.1");
		Assert.Equal(new[] { "boy1", "boy2" }, Drawn("button"));
		Run("tap ButtonStadium");
		Assert.Equal(1, GameParameters.userIndex);
		Assert.Equal(3, GameParameters.opponentIndex);
		Assert.Equal("stadiums", Scene);

		GameParameters.gameMode = GameMode.WarmUp;
		Run("load selectplayer", "tap ButtonStadium");
		Assert.Equal("playgame", Scene);

		GameParameters.gameMode = GameMode.Tournament;
		Run("load selectplayer", "wait 0.1");
		Assert.Equal(new[] { "Tournament" }, Drawn("box"));
		// In a tournament the user, now 1, leaves the other five characters, in order, as
		// oppIndex, starting at round 0.
		Run("click girl1", "tap ButtonStadium");
		Assert.Equal(new[] { 0, 2, 3, 4, 5 }, GameParameters.oppIndex);
		Assert.Equal(0, GameParameters.currentOpponent);
		Assert.Equal("tournamenttable", Scene);
	}

	[Fact]
	public void PlayerButtonsStartTheMatchOrTheTournament()
	{
		Run("load selectplayer", "tap ButtonPlayer4");
		Assert.Equal(4, GameParameters.userIndex);
		Assert.NotEqual(4, GameParameters.opponentIndex);
		Assert.Equal("playgame", Scene);

		GameParameters.gameMode = GameMode.Tournament;
		GameParameters.currentOpponent = 3;
		Run("load selectplayer", "tap ButtonPlayer2");
		// The list is sorted before comparing because the order of oppIndex is not fixed;
		// currentOpponent is reset from 3 to 0.
		Assert.Equal(new[] { 0, 1, 3, 4, 5 }, GameParameters.oppIndex.OrderBy(i => i));
		Assert.Equal(0, GameParameters.currentOpponent);
		Assert.Equal("tournamenttable", Scene);

		GameParameters.gameMode = GameMode.WarmUp;
		Run("load selectplayer", "tap ButtonPlayer0");
		Assert.Equal("matchstartinfo", Scene);
	}

	private static string[] Standing(string spawnPoint)
	{
		Vector3 at = GameObject.Find(spawnPoint).transform.position;
		// Copies of the prefabs carry "(Clone)" in their names; only those at the spawn point's
		// exact x are counted.
		return Runtime.Scene.Where(g => g.name.EndsWith("(Clone)") && g.transform.position.x == at.x).Select(g => g.name).ToArray();
	}

	[Fact]
	public void TheThreeDPickerChangesCharactersByMouseAndTouchAndHandsOnTheOnesShown()
	{
		Start(true);
		Run("load selectplayer", "wait 0.1");
		Assert.Equal(new[] { "girl1(Clone)" }, Standing("SpawnPointPlayer"));
		Run("mouse TapPlayer", "mouse TapOpponent");
		Assert.Equal(new[] { "boy1(Clone)" }, Standing("SpawnPointPlayer"));
		Assert.Equal(new[] { "girl2(Clone)" }, Standing("SpawnPointOpponent"));

		Start(false);
		Run("load selectplayer", "wait 0.1");
		// Five touches at (490, 400) step the user from girl1 round to boy3, index 5.
		for (int i = 0; i < 5; i++) Run("touch 490 400");
		Run("touch 790 400");
		Assert.Equal(new[] { "boy3(Clone)" }, Standing("SpawnPointPlayer"));
		Assert.Equal(new[] { "girl2(Clone)" }, Standing("SpawnPointOpponent"));
		Find<Tap>().PressAction();
		Assert.Equal("boy3", Scenes.PlayerNames[GameParameters.userIndex]);
		Assert.Equal("girl2", Scenes.PlayerNames[GameParameters.opponentIndex]);

		GameParameters.gameMode = GameMode.Tournament;
		Find<Tap>().PressAction();
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, GameParameters.oppIndex.OrderBy(i => i));
		// The scene changes only after another frame has run.
		Host.Frames(1);
		Assert.Equal("tournamenttable", Scene);
	}

	[Fact]
	public void CourtChoiceHandsItsSceneToContinue()
	{
		string store = StorePage();
		Run("load stadiums", "wait 0.1");
		Assert.Equal(new[] { "stadium1" }, Drawn("button"));
		// Clicking steps through the courts: stadium1, then stadium2, leaves stadium3, whose scene
		// Continue opens.
		Run("click stadium1", "click stadium2", "wait 0.1");
		Assert.Equal(new[] { "stadium3" }, Drawn("button"));
		Run("tap ButtonContinue");
		Assert.Equal("playgame_stadium3", Scene);

		Run("load stadiums", "wait 0.1");
		Find<GUITapStadium>().isProEdition = false;
		// Without the full edition the next court shows locked, and Continue falls back to the
		// plain playgame scene.
		Run("click stadium1", "wait 0.1");
		Assert.Equal(new[] { "stadiumLock2" }, Drawn("button"));
		Run("tap ButtonContinue");
		Assert.Equal("playgame", Scene);

		Run("load stadiums");
		// A court handed over as locked keeps the picker on stadiums and opens the store page.
		Find<ButtonStartPlay>().setStadium("playgame_stadium4", false);
		Run("tap ButtonContinue");
		Assert.Equal("stadiums", Scene);
		Assert.Equal(store, Runtime.OpenedUrls.Single());
	}

	[Fact]
	public void MatchStartInfoShowsBothPlayersThenStartsTheMatch()
	{
		GameParameters.userIndex = 5;
		GameParameters.opponentIndex = 2;
		// Indices 5 and 2 name boy3 and girl2 in PlayerNames order; the WaitTime of 3 from Scenes
		// then moves on to the court.
		Run("load matchstartinfo", "wait 0.1");
		Assert.Equal("boy3", GameObject.Find("User").guiTexture.texture.name);
		Assert.Equal("girl2", GameObject.Find("Opponent").guiTexture.texture.name);
		Run("wait 3");
		Assert.Equal("playgame", Scene);
	}

	[Fact]
	public void TournamentTableSlidesToTheOpponentThenOpensACourt()
	{
		GameParameters.oppIndex = new[] { 5, 4, 3, 1, 0 };
		GameParameters.currentOpponent = 2;
		// currentOpponent 2 picks oppIndex[2], character 3. After MovingNextPlayerTime (2 seconds)
		// the user's picture stands at Opponent2's x to one decimal, and WaitingAfterMoveTime
		// later a court opens.
		Run("load tournamenttable", "wait 2.1");
		Assert.Equal(GameObject.Find("Opponent2").transform.position.x, GameObject.Find("User").transform.position.x, 1);
		Assert.Equal(3, GameParameters.opponentIndex);
		Run("wait 1");
		Assert.StartsWith("playgame", Scene);
	}

	[Theory]
	[InlineData("endgame", PlayerType.User, "Victory!")]
	[InlineData("endgame", PlayerType.Opponent, "You Lose!")]
	[InlineData("tournamentVictory", PlayerType.User, "Champion!")]
	[InlineData("tournamentVictory", PlayerType.Opponent, "Defeated!")]
	public void EndScreensNameTheWinnerAndGoBack(string scene, PlayerType winner, string text)
	{
		GameParameters.GameWinner = winner;
		Run("load " + scene, "wait 0.1");
		Assert.Equal(text, Find<GUIText>().text);
		Run("tap ButtonBack");
		Assert.Equal("mainmenu", Scene);
	}

	[Fact]
	public void TheAdFreeFlagStaysOnlyWhereItIsOne()
	{
		PlayerPrefs.SetInt("NoAddsItemPurchased", 1);
		// The menu keeps a value of 1 and resets any other value, here 7, to 0.
		Run("load mainmenu", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("NoAddsItemPurchased"));
		PlayerPrefs.SetInt("NoAddsItemPurchased", 7);
		Run("load mainmenu", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("NoAddsItemPurchased"));
	}
}
