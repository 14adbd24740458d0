using UnityEngine;

public class Animate : MonoBehaviour {

	private int anim;
	private string animToPlay="idle";

	// Use this for initialization
	void Start () 
	{
		anim=UnityEngine.Random.Range(0,2);
	}
	
	// Update is called once per frame
	void Update () 
	{
		PlayAnimation();
	}

	void PlayAnimation()
	{
		// Repeated calls do not rewind a clip that is already playing.
		animation.Play("walk");
	}
}
