/*
 * Scene reloads that destroy the current cards, rewrite the saved stage, score and speed, then
 * load Main again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartController : MonoBehaviour
{
	float _speed;
	int _stage = 1;

	public void GameRestart()
	{
		GameObject[] cards=GameObject.FindGameObjectsWithTag("memory_card");
		foreach(GameObject target in cards){
			MemoryCard _card=target.GetComponent<MemoryCard>();
			_card.DestroyCard();
		}
		// A full restart returns to stage 1 with score 0 and base speed 1.
		PlayerPrefs.SetInt ("stageKey",1);
        PlayerPrefs.SetInt("lastScoreKey", 0);
		PlayerPrefs.SetFloat ("speedKey",1f);
		PlayerPrefs.Save ();
		Application.LoadLevel ("Main");
	}
	
	public void GameContinue()
	{
		GameObject[] cards=GameObject.FindGameObjectsWithTag("memory_card");
		foreach(GameObject target in cards){
			MemoryCard _card=target.GetComponent<MemoryCard>();
			_card.DestroyCard();
		}
		_stage = PlayerPrefs.GetInt ("stageKey", 1);
		// Continuing keeps lastScoreKey and adds one stage and 0.2 speed, e.g. stage 1 at 1.0
		// becomes stage 2 at 1.2.
		_stage = _stage + 1;
		PlayerPrefs.SetInt ("stageKey", _stage);

        _speed = PlayerPrefs.GetFloat("speedKey", 1f);
        _speed = _speed + 0.2f;
		PlayerPrefs.SetFloat ("speedKey", _speed);
		PlayerPrefs.Save ();
		Application.LoadLevel ("Main");
	}

}
