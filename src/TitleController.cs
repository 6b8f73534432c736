/*
 * Title screen setup: applies the saved music and effects volumes to the mixer's exposed
 * parameters, then shows the saved high score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class TitleController : MonoBehaviour {

	public AudioMixer mainMixer;

    [SerializeField]
    private Text higScorePointLabel;

    private int _score_high;

    // Use this for initialization
    void Awake () {
		//---music---
		mainMixer.SetFloat("musicVol",PlayerPrefs.GetFloat("musicVol",1f));
		// Both volumes default to 1 when nothing has been saved.
		mainMixer.SetFloat("sfxVol",PlayerPrefs.GetFloat("sfxVol",1f));
		PlayerPrefs.Save ();
	}

    void Start()
    {
        _score_high = PlayerPrefs.GetInt("highScoreKey", 0);
        higScorePointLabel.text = string.Empty + _score_high;
    }

    void Update()
    {

    }
}
