using UnityEngine;

public class TournamentVictory : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// Rewritten every frame; any other winner value leaves the text unchanged.
		if (GameParameters.GameWinner == PlayerType.User)
			guiText.text = "Champion!";
		
		if (GameParameters.GameWinner == PlayerType.Opponent)
			guiText.text = "Defeated!";		
	}
}
