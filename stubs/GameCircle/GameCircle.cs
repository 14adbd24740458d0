// Stand-in for the game-services plug-in (sign-in and leaderboards): a plain local service. It
// is ready; the player counts as signed in once the overlay, where a player signs in, has been
// shown; scores are kept by leaderboard id. Each overlay shown is recorded and printed.
using System;
using System.Collections.Generic;

public static class AGSClient
{
	public static bool serviceReady = true;
	public static readonly List<string> ShownOverlays = new List<string>();

	public static bool IsServiceReady() { return serviceReady; }

	public static void ShowGameCircleOverlay()
	{
		Show("sign-in overlay");
		AGSPlayerClient.signedIn = true;
	}

	internal static void Show(string overlay)
	{
		ShownOverlays.Add(overlay);
		Console.WriteLine("game services: " + overlay + " shown");
	}
}

public static class AGSPlayerClient
{
	public static bool signedIn;

	public static bool IsSignedIn() { return signedIn; }
}

public static class AGSLeaderboardsClient
{
	public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

	public static event Action<string> SubmitScoreSucceededEvent;
	public static event Action<string, string> SubmitScoreFailedEvent;

	public static void ShowLeaderboardsOverlay() { AGSClient.Show("leaderboards overlay"); }

	/// <summary>Keeps the score under its leaderboard id and reports success.</summary>
	public static void SubmitScore(string leaderboardId, long score)
	{
		Scores[leaderboardId] = score;
		Console.WriteLine("game services: score " + score + " submitted to leaderboard " + leaderboardId);
		if (SubmitScoreSucceededEvent != null) SubmitScoreSucceededEvent(leaderboardId);
	}
}
