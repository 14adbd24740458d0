using UnityEngine;

public class InAppPurchaseController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    /*
        	NoAddsItemPurchaseValue:
        	
			0 = item not purchased
			1 = item purchased
        */
        
        if (PlayerPrefs.GetInt("NoAddsItemPurchased") != 1) {
            // Any stored value other than 1 is reset to 0, including a missing key, which reads as
            // 0.
            PlayerPrefs.SetInt("NoAddsItemPurchased",0);
        }
	}
}
