/*
 * Lets the player pick their own character and an opponent by tapping 3D models, then writes the
 * picks to GameParameters. Start finds the spawn points and spawns the first models. Each frame
 * reads the mouse in the editor or a single touch on devices, raycasts from inputCamera, and
 * cycles the index of the collider hit before respawning that model. PressAction converts the
 * 1-based indexes and loads the next scene.
 */
using UnityEngine;

public class Tap : MonoBehaviour {
	
	public GameObject girl1;
	public GameObject boy1;
	public GameObject girl2;
	public GameObject boy2;
	public GameObject girl3;
	public GameObject boy3;
	
	private GameObject SpawnPointOpponent;
	private GameObject SpawnPointPlayer;

	private Ray touchRay;
	private RaycastHit touchHit;
	public Camera inputCamera;
	
	private GameObject currPlayer;
	private GameObject currOpponent;

	/// <summary>
	/// Both indexes run from 1 to 6 and wrap back to 1. The player order is girl1, boy1, girl2,
	/// boy2, girl3, boy3, while the opponent order lists the boys first.
	/// </summary>
	private int indexPlayer=1;
	private int indexOpponent=4;

	private void Awake() {
		if ( !inputCamera ) {
			// Use main camera if none is explicitly set
			inputCamera = Camera.main;
			Debug.Log( "No camera defined for " + this + " . Main camera is being used now." );
		}		
	}
	
	
	// Use this for initialization
	void Start () 
	{
		SpawnPointPlayer=GameObject.Find("SpawnPointPlayer");
		SpawnPointOpponent=GameObject.Find("SpawnPointOpponent");
	
		// The spawn points must be found before these calls, because the calls read their
		// positions.
		ChangePlayer();
		ChangeOpponent();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
			UpdateTouchInputEditor();
		else
			UpdateTouchInputMobile();
	}

	void ChangePlayer()
	{
		
		// The old model is destroyed before a new one is created, so only one player model exists
		// at a time. The new model takes the spawn point's position but keeps the prefab's own
		// rotation.
		if (currPlayer != null)
			DestroyPrefab(currPlayer);
		
		if (indexPlayer==1)
			currPlayer = Instantiate(girl1, SpawnPointPlayer.transform.position, girl1.transform.rotation) as GameObject;
		else if (indexPlayer==2)
			currPlayer = Instantiate(boy1, SpawnPointPlayer.transform.position, boy1.transform.rotation) as GameObject;	
		else if (indexPlayer==3)
			currPlayer = Instantiate(girl2, SpawnPointPlayer.transform.position, girl2.transform.rotation) as GameObject;		
		else if (indexPlayer==4)
			currPlayer = Instantiate(boy2, SpawnPointPlayer.transform.position, boy2.transform.rotation) as GameObject;
		else if (indexPlayer==5)
			currPlayer = Instantiate(girl3, SpawnPointPlayer.transform.position, girl3.transform.rotation) as GameObject;	
		else if (indexPlayer==6)
			currPlayer = Instantiate(boy3, SpawnPointPlayer.transform.position, boy3.transform.rotation) as GameObject;		
	}
	
	void ChangeOpponent()
	{
		if (currOpponent != null)
			DestroyPrefab(currOpponent);
		
		if (indexOpponent==1)
			currOpponent = Instantiate(boy1, SpawnPointOpponent.transform.position, boy1.transform.rotation) as GameObject;
		else if (indexOpponent==2)
			currOpponent = Instantiate(boy2, SpawnPointOpponent.transform.position, boy2.transform.rotation) as GameObject;		
		else if (indexOpponent==3)
			currOpponent = Instantiate(boy3, SpawnPointOpponent.transform.position, boy3.transform.rotation) as GameObject;
		else if (indexOpponent==4)
			currOpponent = Instantiate(girl1, SpawnPointOpponent.transform.position, girl1.transform.rotation) as GameObject;
		else if (indexOpponent==5)
			currOpponent = Instantiate(girl2, SpawnPointOpponent.transform.position, girl2.transform.rotation) as GameObject;		
		else if (indexOpponent==6)
			currOpponent = Instantiate(girl3, SpawnPointOpponent.transform.position, girl3.transform.rotation) as GameObject;
	}

	void DestroyPrefab(GameObject obj) {
		
		Destroy(obj.gameObject);
	}	

	void UpdateTouchInputEditor() 
	{
		if (Input.GetMouseButtonDown(0))
		{
			touchRay = inputCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(touchRay, out touchHit))
			{
				Debug.Log(touchHit.collider.name);
				// Colliders are matched by object name, so the scene's hit targets must be named
				// exactly "TapPlayer" and "TapOpponent".
				if (touchHit.collider.name=="TapPlayer")
				{
					indexPlayer++;
					
					if (indexPlayer>6)
						indexPlayer=1;
					
					ChangePlayer();
				}
				
				if (touchHit.collider.name=="TapOpponent")
				{
					indexOpponent++;
					if (indexOpponent>6)
						indexOpponent=1;
					
					ChangeOpponent();
				}
				
				Debug.Log(indexPlayer+" "+indexOpponent);
			}
		}
	}

	void UpdateTouchInputMobile()
	{
		// Only a single-finger touch is handled, and only in its Began phase, so one tap advances
		// a model once however long the finger stays down.
		if (Input.touchCount==1)
		{
			Touch input=Input.touches[0];
			
			if (input.phase == TouchPhase.Began)
			{
				touchRay = inputCamera.ScreenPointToRay(input.position);
				if (Physics.Raycast(touchRay, out touchHit))
				{
					Debug.Log(touchHit.collider.name);
					if (touchHit.collider.name=="TapPlayer")
					{
						indexPlayer++;
						if (indexPlayer>6)
							indexPlayer=1;
						ChangePlayer();
					}
					if (touchHit.collider.name=="TapOpponent")
					{
						indexOpponent++;
						if (indexOpponent>6)
							indexOpponent=1;
						ChangeOpponent();
					}
				}
			}
		}
	}
	
	public void PressAction()
	{
		// Shifts the 1-based pick to the 0-based order, so indexPlayer 1 (girl1) becomes userIndex
		// 0.
		GameParameters.userIndex=indexPlayer-1;
		if (GameParameters.gameMode==GameMode.Tournament)
		{
			// Builds the five opponent slots from the indexes other than the user's; for userIndex
			// 3 they are 0, 1, 2, 4, 5 before shuffling.
			for (int i=0;i<=5;i++)
			{
				if (i<GameParameters.userIndex)
					GameParameters.oppIndex[i]=i;
				
				if (i>GameParameters.userIndex)
					GameParameters.oppIndex[i-1]=i;				
			}
			
			RandomShuffleOpps();
			GameParameters.currentOpponent=0;

            Application.LoadLevel("tournamenttable");
		}
		else
		{
			// The opponent order 1 to 6 is boy1, boy2, boy3, girl1, girl2, girl3; this gives the
			// character's 0-based place in the player order (1 -> 1, 4 -> 0).
			GameParameters.opponentIndex=(indexOpponent*2-1)%7;
            // WarmUp starts the match at once; other modes go through the "matchstartinfo" scene.
            if (GameParameters.gameMode == GameMode.WarmUp) Application.LoadLevel("playgame");
            else Application.LoadLevel("matchstartinfo");
		}
	}
	
	/// <summary>
	/// Swaps the specified elements (does nothing if identical indexes are
	/// passed).
	/// </summary>
	void Swap<T>(ref T lhs, ref T rhs)
	{
		T temp;
		temp = lhs;
		lhs = rhs;
		rhs = temp;
	}
	
	void RandomShuffleOpps()
	{
		// Swaps each slot i with a random slot from i to 4, because Random.Range with ints
		// excludes its upper bound 5. This reorders the five opponents before the tournament table
		// reads them.
		for (int i=0;i<5;i++)
		{
			Swap(ref GameParameters.oppIndex[i],ref GameParameters.oppIndex[UnityEngine.Random.Range(i,5)]);	
		}
	}
}
