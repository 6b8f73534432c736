using UnityEngine;

/// <summary>
/// Empty component; it holds no music logic.
/// </summary>
public class GameMusic : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
