// Stand-in for the engine's scene files: each scene composed in code with the game's scripts on
// named objects and plain values for the inspector fields that the scripts read. Art is blank
// named textures, sounds are empty clips.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	private static readonly Dictionary<string, Action> compositions = new Dictionary<string, Action>
	{
		{ "banner", Banner }, { "mainmenu", MainMenu }, { "selectplayer", SelectPlayer }, { "stadiums", Stadiums },
		{ "matchstartinfo", MatchStartInfoScene }, { "tournamenttable", TournamentTableScene },
		{ "playgame", PlayGame }, { "playgame_stadium2", PlayGame }, { "playgame_stadium3", PlayGame }, { "playgame_stadium4", PlayGame },
		{ "endgame", EndGame }, { "tournamentVictory", TournamentVictoryScene }, { "moreapps", MoreApps },
	};

	public static readonly string[] PlayerNames = { "girl1", "boy1", "girl2", "boy2", "girl3", "boy3" };

	/// <summary>The composition of a scene, or null for a name that no scene has.</summary>
	public static Action Get(string name)
	{
		Action compose;
		return compositions.TryGetValue(name, out compose) ? compose : null;
	}

	/// <summary>
	/// This stub's Texture2D keeps only the name and ignores the size, whereas Unity's constructor
	/// makes a real one-by-one pixel texture.
	/// </summary>
	private static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

	private static GUISkin Skin(string name, params string[] styles)
	{
		GUISkin skin = new GUISkin { name = name, customStyles = new GUIStyle[styles.Length] };
		for (int i = 0; i < styles.Length; i++) skin.customStyles[i] = new GUIStyle { name = styles[i] };
		return skin;
	}

	private static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	/// <summary>A shown texture on its own object, centred at x, y, w by h, in fractions of the screen.</summary>
	private static GUITexture Picture(string name, float x, float y, float w, float h, bool shown = true)
	{
		GUITexture t = Add<GUITexture>(name);
		t.texture = Tex(name);
		t.enabled = shown;
		t.transform.position = new Vector3(x, y, 0);
		t.transform.localScale = new Vector3(w, h, 1);
		return t;
	}

	private static T Button<T>(string name, float x, float y, float w = 0.25f, float h = 0.1f) where T : Component, new()
	{
		return Picture(name, x, y, w, h).gameObject.AddComponent<T>();
	}

	private static Collider Box(string name, Vector3 position, Vector3 size)
	{
		Collider c = Add<Collider>(name);
		c.transform.position = position;
		c.transform.localScale = size;
		return c;
	}

	private static Camera MainCamera(Vector3 position)
	{
		Camera c = Add<Camera>("Main Camera");
		c.transform.position = position;
		return c;
	}

	private static Texture[] PlayerTextures()
	{
		return Array.ConvertAll(PlayerNames, Tex);
	}

	/// <summary>A character: Player and its clips, kept out of the scene until copied in.</summary>
	private static GameObject PlayerPrefab(string name)
	{
		GameObject g = new GameObject(name);
		g.AddComponent<Player>();
		Animation a = g.AddComponent<Animation>();
		// Here a clip is only a name and a length in seconds, whereas Unity's AddClip takes an
		// AnimationClip asset and a name.
		a.AddClip("idle", 2f);
		a.AddClip("run", 0.8f);
		a.AddClip("walk", 1f);
		a.AddClip("hitleft", 1f);
		a.AddClip("hitright", 1f);
		a.AddClip("innings", 1.5f);
		a.AddClip("beforeinnings", 1f);
		a.AddClip("win", 2f);
		a.AddClip("lose", 2f);
		// Here new GameObject always joins the loaded scene, so the character is taken out again
		// to act like a prefab asset, which Unity keeps outside every scene until it is
		// instantiated.
		Runtime.Scene.Remove(g);
		return g;
	}

	private static void Banner()
	{
		PELMERIABanner banner = Add<PELMERIABanner>("PELMERIABanner");
		banner.gameObject.AddComponent<GUIText>();
		banner.bannerGUISkin = Skin("bannerGUISkin", "BannerButton", "SkipButton");
	}

	private static void MainMenu()
	{
		ButtonTexture texture = Button<ButtonSingle>("ButtonSingle", 0.5f, 0.8f).gameObject.AddComponent<ButtonTexture>();
		texture.standard = Tex("ButtonSingle");
		texture.hover = Tex("ButtonSingleHover");
		Button<ButtonTournament>("ButtonTournament", 0.5f, 0.65f).customSkin = Skin("customSkin");
		Button<ButtonWarmUp>("ButtonWarmUp", 0.5f, 0.5f).customSkin = Skin("customSkin");
		Button<ButtonGoWebPage>("ButtonGoWebPage", 0.5f, 0.35f);
		Button<ButtonSingIntoGameCircle>("ButtonSingIntoGameCircle", 0.15f, 0.1f).guiskin = Skin("guiskin");
		Button<ButtonLeaderBoardGameCircle>("ButtonLeaderBoardGameCircle", 0.85f, 0.1f).guiskin = Skin("guiskin");
		Add<LeaderBoardCalc>("LeaderBoardCalc").guiskin = Skin("guiskin");
		Add<InAppPurchaseController>("InAppPurchaseController");
		GameObject character = new GameObject("Character");
		character.AddComponent<Animate>();
		character.AddComponent<Animation>().AddClip("walk", 1.2f);
	}

	private static void SelectPlayer()
	{
		GUITap tap = Add<GUITap>("Tap");
		tap.skinHighRes = Skin("skinHighRes");
		tap.skinLowRes = Skin("skinLowRes");
		tap.girl1Texture = Tex("girl1"); tap.boy1Texture = Tex("boy1");
		tap.girl2Texture = Tex("girl2"); tap.boy2Texture = Tex("boy2");
		tap.girl3Texture = Tex("girl3"); tap.boy3Texture = Tex("boy3");
		Button<ButtonStadium>("ButtonStadium", 0.88f, 0.93f, 0.2f, 0.1f);
		for (int i = 0; i < 6; i++)
			Button<ButtonPlayer>("ButtonPlayer" + i, 0.1f + i * 0.16f, 0.07f, 0.14f, 0.1f).PlayerIndex = i;
		MainCamera(new Vector3(0, 1, -10));
		Tap picker = Add<Tap>("Tap");
		GameObject[] characters = Array.ConvertAll(PlayerNames, PlayerPrefab);
		picker.girl1 = characters[0]; picker.boy1 = characters[1];
		picker.girl2 = characters[2]; picker.boy2 = characters[3];
		picker.girl3 = characters[4]; picker.boy3 = characters[5];
		new GameObject("SpawnPointPlayer").transform.position = new Vector3(-2, 0, 0);
		new GameObject("SpawnPointOpponent").transform.position = new Vector3(2, 0, 0);
		Box("TapPlayer", new Vector3(-2, 1, 0), new Vector3(1.5f, 2, 0.5f));
		Box("TapOpponent", new Vector3(2, 1, 0), new Vector3(1.5f, 2, 0.5f));
	}

	private static void Stadiums()
	{
		GUITapStadium picker = Add<GUITapStadium>("GUITapStadium");
		picker.skinHighRes = Skin("skinHighRes");
		picker.skinLowRes = Skin("skinLowRes");
		picker.stadium1Texture = Tex("stadium1"); picker.stadium2Texture = Tex("stadium2");
		picker.stadium3Texture = Tex("stadium3"); picker.stadium4Texture = Tex("stadium4");
		picker.stadiumLock1Texture = Tex("stadiumLock1"); picker.stadiumLock2Texture = Tex("stadiumLock2");
		picker.stadiumLock3Texture = Tex("stadiumLock3"); picker.stadiumLock4Texture = Tex("stadiumLock4");
		Button<ButtonStartPlay>("ButtonContinue", 0.88f, 0.93f, 0.2f, 0.1f).customSkin = Skin("customSkin");
	}

	private static void MatchStartInfoScene()
	{
		MatchStartInfo info = Add<MatchStartInfo>("MatchStartInfo");
		info.players = PlayerTextures();
		info.WaitTime = 3;
		Picture("User", 0.3f, 0.5f, 0.3f, 0.45f);
		Picture("Opponent", 0.7f, 0.5f, 0.3f, 0.45f);
	}

	private static void TournamentTableScene()
	{
		TournamentTable table = Add<TournamentTable>("TournamentTable");
		table.userGuiTexture = Picture("User", 0.1f, 0.3f, 0.12f, 0.18f);
		table.opponentGuiTexture = new GUITexture[5];
		for (int i = 0; i < 5; i++)
			table.opponentGuiTexture[i] = Picture("Opponent" + i, 0.1f + 0.2f * i, 0.6f, 0.12f, 0.18f);
		table.playerTexture = PlayerTextures();
		table.MovingNextPlayerTime = 2;
		table.WaitingAfterMoveTime = 1;
	}

	private static void PlayGame()
	{
		// The tips start before the match, which shows the first tip from its own Start.
		Picture("MessageBox", 0.5f, 0.55f, 0.5f, 0.5f, false).gameObject.AddComponent<MessageBox>();
		Add<GUIText>("MessageBoxText").enabled = false;
		Picture("ButtonOk", 0.5f, 0.35f, 0.15f, 0.1f, false).gameObject.AddComponent<ButtonOk>();
		Match match = Add<Match>("Match");
		match.playerPrefabs = Array.ConvertAll(PlayerNames, PlayerPrefab);
		Ball ball = Add<Ball>("Ball");
		ball.gameObject.AddComponent<Rigidbody>();
		ball.gameObject.AddComponent<AudioSource>();
		ball.InningsUpHitSpeed = new Vector3(0, 6, 0);
		ball.soundPlayerHitBall = new AudioClip { name = "hit" };
		ball.transform.position = new Vector3(0, -1000, 0);
		Add<ScreenTouch>("ScreenTouch");
		GUITexture pause = Picture("Pause", 0.95f, 0.93f, 0.07f, 0.1f);
		pause.gameObject.AddComponent<Pause>();
		Add<GUIText>("ScoreText");
		Add<GUIText>("ScoreTextHD");
		Picture("ScoreBoard", 0.12f, 0.88f, 0.22f, 0.2f);
		Add<AudioSource>("Applause");
		match.PauseBackground = Picture("PauseBackground", 0.5f, 0.5f, 1, 1, false);
		match.PauseBackToGame = Picture("PauseButtonBackToGame", 0.5f, 0.6f, 0.25f, 0.1f, false);
		match.PauseBackToGame.gameObject.AddComponent<ButtonBackToGame>();
		match.PauseButtonMainMenu = Picture("PauseButtonMainMenu", 0.5f, 0.4f, 0.25f, 0.1f, false);
		match.PauseButtonMainMenu.gameObject.AddComponent<ButtonBack>().mnitem = true;
		Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));
		Box("Grid", new Vector3(0, 0.535f, 0), new Vector3(2 * TennisCourt.doublesideline, 1.07f, 0.05f));
		CameraMove cameraMove = MainCamera(new Vector3(0, 6, -20)).gameObject.AddComponent<CameraMove>();
		cameraMove.normalPosition = new Vector3(0, 6, -20);
		cameraMove.beginZ = 8;
		cameraMove.factor = new Vector2(0.5f, 0.5f);
		cameraMove.speed = new Vector2(4, 4);
		Add<LeaderBoardCalc>("LeaderBoardCalc").guiskin = Skin("guiskin");
		AndroidButtons buttons = Add<AndroidButtons>("AndroidButtons");
		buttons.MovementBackground = Picture("MovementBackground", 0.12f, 0.2f, 0.2f, 0.32f);
		buttons.MovementCenter = Picture("MovementCenter", 0.12f, 0.2f, 0.07f, 0.11f);
		buttons.TextureMovementNormal = Tex("MovementNormal");
		buttons.TextureMovementHover = Tex("MovementHover");
		buttons.ShotStandart = Picture("ShotStandart", 0.92f, 0.5f, 0.1f, 0.15f);
		buttons.ShotFast = Picture("ShotFast", 0.92f, 0.3f, 0.1f, 0.15f);
		buttons.ShotLob = Picture("ShotLob", 0.8f, 0.3f, 0.1f, 0.15f);
		buttons.ShotHard = Picture("ShotHard", 0.8f, 0.5f, 0.1f, 0.15f);
		buttons.Pause = pause;
	}

	private static void EndGame()
	{
		Add<EndGameMessage>("EndGameMessage").gameObject.AddComponent<GUIText>();
		Button<ButtonBack>("ButtonBack", 0.5f, 0.2f);
	}

	private static void TournamentVictoryScene()
	{
		Add<TournamentVictory>("TournamentVictory").gameObject.AddComponent<GUIText>();
		Button<ButtonBack>("ButtonBack", 0.5f, 0.2f);
	}

	private static void MoreApps()
	{
		Button<ButtonBack>("ButtonBack", 0.5f, 0.2f);
	}
}
