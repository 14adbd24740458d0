/*
 * Slides the user's portrait toward the current tournament opponent, then loads a random stadium.
 * Start places the portrait 0.2 left of that opponent. Once MovingNextPlayerTime has passed,
 * Update sets opponentIndex and, after WaitingAfterMoveTime, loads the scene.
 */
using UnityEngine;

public class TournamentTable : MonoBehaviour {

	public GUITexture userGuiTexture;
	public GUITexture[] opponentGuiTexture;
	public Texture[] playerTexture;
	public float MovingNextPlayerTime;
	public float WaitingAfterMoveTime;
	private float waitingTime;
	private float movingTime;
	private float speed;

	// Use this for initialization
	void Start () 
	{
		userGuiTexture.texture=playerTexture[GameParameters.userIndex];

		for (int i=0;i<5;i++)
		{
			opponentGuiTexture[i].texture=playerTexture[GameParameters.oppIndex[i]];
		}

		movingTime=MovingNextPlayerTime;
		// Covering 0.2 in movingTime seconds ends the slide at the opponent's x; with a time of 2,
		// speed is 0.1 per second.
		speed=0.2f/movingTime;

		Vector3 position=userGuiTexture.transform.position;
		position.x=opponentGuiTexture[GameParameters.currentOpponent].transform.position.x-0.2f;
		userGuiTexture.transform.position=position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (waitingTime>0)
		{
			waitingTime-=Time.deltaTime;
			if (waitingTime<=0)
			{
				string scene="playgame";
				
				// Range(0, 8) gives 0 to 7, and each pair of values picks one of four scenes, so
				// each stadium has a one-in-four chance.
				int stadiumN=UnityEngine.Random.Range(0,8);
				if (stadiumN==0 || stadiumN==1)
					scene="playgame";
				else if (stadiumN==2 || stadiumN==3)
					scene="playgame_stadium2";
				else if (stadiumN==4 || stadiumN==5)
					scene="playgame_stadium3";	
				else if (stadiumN==6 || stadiumN==7)
					scene="playgame_stadium4";	
				
				Application.LoadLevel(scene);
			}		
			
			return;
		}

		Vector3 position=userGuiTexture.transform.position;
		position.x+=speed*Time.deltaTime;
		userGuiTexture.transform.position=position;

		movingTime-=Time.deltaTime;
		if (movingTime<0)
		{
			GameParameters.opponentIndex=GameParameters.oppIndex[GameParameters.currentOpponent];
			waitingTime=WaitingAfterMoveTime;
		}
	}
}
