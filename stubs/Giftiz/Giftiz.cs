// Stand-in for the rewards plug-in: it records and prints that the mission was reported.
using System;

public static class GiftizBinding
{
	public static int missionsReported;

	public static void missionComplete()
	{
		missionsReported++;
		Console.WriteLine("rewards: mission complete reported");
	}
}
