/*
 * Stores the chosen player index, then either builds a shuffled opponent order for a tournament or
 * picks one random opponent, and loads the next scene.
 */
using UnityEngine;

public class ButtonPlayer : ButtonBase
{
	public int PlayerIndex;
	
	private void PressAction()
	{
		GameParameters.userIndex = PlayerIndex;
		if (GameParameters.gameMode == GameMode.Tournament)
		{
			// Fills the five slots with every index except the user's; for user 2 this gives 0, 1,
			// 3, 4, 5.
			for (int i = 0; i <= 5; i++)
			{
				if (i < GameParameters.userIndex)
					GameParameters.oppIndex[i] = i;
				if (i > GameParameters.userIndex)
					GameParameters.oppIndex[i-1] = i;
			}
			RandomShuffleOpps();
			GameParameters.currentOpponent = 0;
			Application.LoadLevel("tournamenttable");
		}
		else
		{
			// The integer Random.Range excludes 6, so it yields 0 to 5, and it retries until the
			// result differs from the user.
			do {GameParameters.opponentIndex = Random.Range(0, 6);}
			while (GameParameters.opponentIndex == GameParameters.userIndex);
			if (GameParameters.gameMode == GameMode.Single)
				Application.LoadLevel("playgame");
			else
				Application.LoadLevel("matchstartinfo");
		}
	}
	
	void Swap<T>(ref T lhs, ref T rhs) 
	{
	    T temp;
	    temp = lhs;
	    lhs = rhs;
	    rhs = temp;
	}
	private void RandomShuffleOpps()
	{
		for (int i = 0; i < 5 ; ++i)
		{
			// j runs from i to 4, which gives a Fisher-Yates shuffle of the five slots.
			int j = Random.Range(i, 5);
			Swap<int>(ref GameParameters.oppIndex[i], ref GameParameters.oppIndex[j]); 
		}
	}
		
	protected override void Update ()
	{
        base.Update();
		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Ended && guiTexture.HitTest(t.position))
			{
				PressAction();
				break;
			}
		}
	}
}
