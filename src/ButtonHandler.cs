/*
 * Buttons that load scenes by name. Going back to the title first has the camera's interstitial
 * component show its ad, then destroys every memory card.
 */
using UnityEngine;

public class ButtonHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void GoToMain(){
		Application.LoadLevel ("Main");
	}

	public void GoToTitle(){
		// An object tagged MainCamera with an AdTypeInterstitial component must exist here.
		GameObject adtypeobj = GameObject.FindWithTag ("MainCamera");
		AdTypeInterstitial adscript = adtypeobj.GetComponent<AdTypeInterstitial>();
		adscript.InterAdView ();

		GameObject[] cards=GameObject.FindGameObjectsWithTag("memory_card");
		foreach(GameObject target in cards){
			MemoryCard _card=target.GetComponent<MemoryCard>();
			_card.DestroyCard();
		}
		Application.LoadLevel ("Title");
	}

	public void GoToSetting(){
		Application.LoadLevel ("Setting");
	}

}
