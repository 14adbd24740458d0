using UnityEngine;

public class MatchStartInfo : MonoBehaviour {

	public Texture[] players;
	public float WaitTime;

	// Use this for initialization
	void Start () {
	
		// Needs objects named User and Opponent, and both indices must be within players.
		GameObject.Find("User").gameObject.guiTexture.texture=players[GameParameters.userIndex];
		GameObject.Find("Opponent").gameObject.guiTexture.texture=players[GameParameters.opponentIndex];
	}
	
	// Update is called once per frame
	void Update () {
		
		// Counts down WaitTime seconds, then loads the match.
		WaitTime-=Time.deltaTime;
		if (WaitTime<0)
			Application.LoadLevel("playgame");
	}
}
