/*
 * Shows a series of gameplay tips one at a time in a modal box and pauses the game while each is
 * open. ShowMessage fills the text from the next entry and enables the three GUI objects it finds
 * by name; HideMessage disables them and resumes time.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour {

	string[] message={"Use moving sensor in the\nbottom left of the screen.",
			   		  "Use right top button for\nstandard shot. Use right\nbottom button for fast\nshot.",
					  "Use Left, Right, Up and\nDown Arrows combined\nwith shot button to put\nthe direction of ball.",
					  "Use left bottom button\nfor Lob shot. Use left\ntop button for Super Hard\nshot.",
					  "The height of the ball\nincreases probability\nthat the ball will fly\nover net.",
					  "The accuracy of the\nshot is mostly\nconnected with the\nspeed of shot. When\nthe speed is high, the\naccuracy is little."};

	int current;

	// Use this for initialization
	void Start () 
	{
		current=0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowMessage()
	{
		// Once all six tips have been shown, further calls return without showing anything or
		// pausing.
		if (current>=message.Length)
			return;

		GameObject.Find("MessageBoxText").guiText.text=message[current++];
		
		GameObject.Find("MessageBox").guiTexture.enabled=true;
		GameObject.Find("ButtonOk").guiTexture.enabled=true;
		GameObject.Find("MessageBoxText").guiText.enabled=true;
		
		Time.timeScale=0;
		
	}
	
	public void HideMessage()
	{
		GameObject.Find("MessageBox").guiTexture.enabled=false;
		GameObject.Find("ButtonOk").guiTexture.enabled=false;
		GameObject.Find("MessageBoxText").guiText.enabled=false;
		
		Time.timeScale=1;
	}
}
