/*
 * Runs one round of a pairs game. It deals eight cards as four shuffled pairs, takes reveals from
 * the cards two at a time, and judges each pair in a coroutine. Score, high score and stage are
 * read from PlayerPrefs at start, and the points a match is worth drop by one every second.
 * Finding all four pairs saves the score so the next Main scene starts from it.
 */
using System.Collections;
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    [SerializeField]
    private MemoryCard originalCard;

    [SerializeField]
    private Sprite[] images;

    [SerializeField]
    private Text scoreCurrentLabel;

    [SerializeField]
    private Text scorePointLabel;

    [SerializeField]
    private Text higScorePointLabel;

    [SerializeField]
    private Text stageLabel;

    /// <summary>
    /// The pair being judged. Once the second is set, further reveals are blocked until CheckMatch
    /// clears both.
    /// </summary>
    private MemoryCard _firstRevealed;
    private MemoryCard _secondRevealed;

    private int _score_current = 0;
    /// <summary>
    /// Points the next match adds. Update lowers it by one per second, so it can fall below zero.
    /// </summary>
    private int _score_per_point = 100;
    private int _score_high = 0;
    /// <summary>
    /// Pairs still to find; reaching zero clears the stage.
    /// </summary>
    private int _hit_task = 4;
    private int _stage = 1;

    /// <summary>
    /// Phase index handed to each dealt card, so the n-th card gets n.
    /// </summary>
    private float _local_id = 0;

    AudioSource sound_ok01;
    AudioSource sound_ok02;
    AudioSource sound_miss01;

    private float _timeleft;

    public GameObject gameOverPanel;
    public GameObject gameClearPanel;
    
    private bool gameOver=false;
    private bool gameClear=false;


    public bool canReveal
    {
        get { return _secondRevealed == null; }
    }

    void Start()
    {
        _score_high = PlayerPrefs.GetInt("highScoreKey", 0);
        higScorePointLabel.text = string.Empty + _score_high;

        _stage = PlayerPrefs.GetInt("stageKey", 1);
        stageLabel.text = string.Empty + _stage;

        _score_current = PlayerPrefs.GetInt("lastScoreKey", 0);
        scoreCurrentLabel.text=string.Empty+_score_current;

        //---sound---
        AudioSource[] sounds = this.GetComponents<AudioSource>();
        // The object must carry at least three AudioSources in this order.
        sound_ok01 = sounds[0];
        sound_ok02 = sounds[1];
        sound_miss01 = sounds[2];

        //---make cards---
        Vector3 startPos = originalCard.transform.position;
        // Two of each pair index 0 to 3. Each value also picks the sprite, so images needs at
        // least four entries.
        int[] numbers = { 0, 0, 1, 1, 2, 2, 3, 3 };
        numbers = ShuffleArray(numbers);
        Debugger.Array(numbers);

        for (int i = 0; i < 8; i++)
        {

            MemoryCard card;
            if (i == 0)
            {
                // The scene's template card becomes the first card and is dealt like the clones.
                card = originalCard;
            }
            else
            {
                card = Instantiate(originalCard);
            }

            int index = numbers[i];
            card.SetCard(index, images[index]);

            // All cards share the template's position; MemoryCard.Update spreads them around a
            // circle by their local_id phase.
            card.transform.position = new Vector3(startPos.x, startPos.y, startPos.z);
            card.local_id = _local_id;

            _local_id = _local_id + 1;
        }

    }


    void Update()
    {
        if (gameOver == false && gameClear==false)
        {
            // _timeleft starts at 0, so the first frame already drops the value to 99; after about
            // 10 seconds it is 89.
            _timeleft -= Time.deltaTime;
            if (_timeleft <= 0)
            {
                _timeleft = 1;
                _score_per_point--;
                scorePointLabel.text = string.Empty + _score_per_point;
            }

            // The best score is saved as soon as the running score passes it.
            if (_score_high < _score_current)
            {
                _score_high = _score_current;
                higScorePointLabel.text = string.Empty + _score_high;
                higScoreSave();
            }
        }
    }

    public void higScoreSave()
    {
        PlayerPrefs.SetInt("highScoreKey", _score_high);
        PlayerPrefs.Save();
    }

    private int[] ShuffleArray(int[] numbers)
    {
        int[] newArray = numbers.Clone() as int[];
        // Fisher-Yates shuffle on a copy. Integer Random.Range excludes its max, so r lies in [i,
        // Length-1], and the caller's array is left unchanged.
        for (int i = 0; i < newArray.Length; i++)
        {
            int tmp = newArray[i];
            int r = UnityEngine.Random.Range(i, newArray.Length);
            newArray[i] = newArray[r];
            newArray[r] = tmp;
        }
        return newArray;
    }

    public void CardRevealed(MemoryCard card)
    {
        if (_firstRevealed == null)
        {
            _firstRevealed = card;
        }
        else
        {
            // The second reveal starts the judging; canReveal stays false until CheckMatch ends.
            _secondRevealed = card;
            StartCoroutine(CheckMatch());
        }
    }

    public bool isGameOver(){
        return gameOver;
    }

    private IEnumerator CheckMatch()
    {
        if (_firstRevealed.id == _secondRevealed.id)
        {
            sound_ok01.Play();
            _score_current = _score_current + _score_per_point;
            scoreCurrentLabel.text = string.Empty + _score_current;

            _hit_task--;

            // A match worth a negative amount can push the total below zero, which ends the game:
            // every card spawns an explosion and is then deactivated.
            if (_score_current < 0)
            {
                gameOverPanel.SetActive(true);

                GameObject[] cardsToExplode = GameObject.FindGameObjectsWithTag("memory_card");
                foreach (GameObject target in cardsToExplode)
                {
                    MemoryCard _card = target.GetComponent<MemoryCard>();
                    _card.Explode();
                }

                GameObject[] cardsToHide = GameObject.FindGameObjectsWithTag("memory_card");
                foreach (GameObject target in cardsToHide)
                {
                    target.SetActive(false);
                }
                gameOver = true;
            }
            else
            {
                //---クリア---
                if (_hit_task == 0)
                {
                    gameClearPanel.SetActive(true);
                    gameClear = true;
                    if (_score_high < _score_current)
                    {
                        _score_high = _score_current;
                        higScorePointLabel.text = string.Empty + _score_high;
                        higScoreSave();
                    }
                    // The next Main scene's Start reads this back as its starting score.
                    PlayerPrefs.SetInt("lastScoreKey", _score_current);
                    PlayerPrefs.Save();
                }

                // Matched cards stay in place but invisible. Their back stays inactive, so
                // OnMouseDown no longer accepts them.
                _firstRevealed.SetTransparent();
                _secondRevealed.SetTransparent();
                _firstRevealed.Explode();
                _secondRevealed.Explode();
            }
            yield return new WaitForSeconds(.05f);
        }
        else
        {

            sound_miss01.Play();
            // Three blinks of 0.06 s hidden and 0.06 s shown, about 0.36 s in all, before both
            // turn face-down again.
            int count = 3;
            while (count > 0)
            {
                _firstRevealed.SetTransparent();
                _secondRevealed.SetTransparent();
                yield return new WaitForSeconds(.06f);
                _firstRevealed.SetOpaque();
                _secondRevealed.SetOpaque();
                yield return new WaitForSeconds(.06f);
                count--;
            }
            _firstRevealed.Unreveal();
            _secondRevealed.Unreveal();
        }

        // Clearing both makes canReveal true again so the next pair can start.
        _firstRevealed = null;
        _secondRevealed = null;
    }
}
