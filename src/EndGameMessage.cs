using UnityEngine;

public class EndGameMessage : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// Rewritten every frame; any other winner value leaves the text unchanged.
		if (GameParameters.GameWinner == PlayerType.User)
			guiText.text = "Victory!";

		if (GameParameters.GameWinner == PlayerType.Opponent)
			guiText.text = "You Lose!";
	}
}
