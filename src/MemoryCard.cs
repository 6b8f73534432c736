/*
 * A card that circles around its start position, shows its face when clicked and reports the
 * reveal to the controller. The controller can turn it back, blink it, explode it or destroy it.
 */
using UnityEngine;

public class MemoryCard : MonoBehaviour
{

    [SerializeField]
    private GameObject cardBack;

    [SerializeField]
    private GameController controller;

    private int _id;

	private Vector2 startPosition;
	public float amplitude;
	private float speed;

	public float local_id;
	private SpriteRenderer spriteRenderer;
	public GameObject explosion;

	public float speedup;
    public float startTime;

	public bool isExplosion=false;

    public int id
    {
        get { return _id; }
    }

    void Start()
    {
        startPosition = transform.localPosition;
		// speedKey rises by 0.2 for each continued stage, so later stages orbit faster.
		speed=PlayerPrefs.GetFloat("speedKey",1f);
		speedup = 0f;
		startTime = Time.time;
    }

    void Update()
    {
		speedup = speedup + 0.0001f;
		// Puts the card on a circle of radius amplitude, with phase local_id*0.8 rad spacing the
		// cards. speedup grows 0.0001 per frame and scales the whole elapsed time, e.g. 0.06 after
		// 600 frames.
		float x = this.amplitude * Mathf.Cos(local_id * 0.8f - (Time.time - startTime) * (speed+speedup));
        float y = this.amplitude * Mathf.Sin(local_id * 0.8f - (Time.time - startTime) * (speed+speedup));
        transform.localPosition = startPosition + new Vector2(x, y);
    }

    public void SetCard(int id, Sprite image)
    {
        _id = id;
        GetComponent<SpriteRenderer>().sprite = image;
    }

    public void OnMouseDown()
    {
        // Accepts only face-down cards, only while the game runs and no second card is waiting to
        // be judged.
        if (controller.isGameOver()==false && cardBack.activeSelf && controller.canReveal)
        {
            cardBack.SetActive(false);
            controller.CardRevealed(this);
            iTween.RotateTo(gameObject, iTween.Hash("y", 180, "time", .5f));
        }
    }

    public void TurnCard()
    {
        // Reveals the card without the click checks or the turn animation.
        cardBack.SetActive(false);
        controller.CardRevealed(this);
    }

    public void Unreveal()
    {
        cardBack.SetActive(true);
        iTween.RotateTo(gameObject, iTween.Hash("y", 360, "time", .5f));
    }

    public void SetTransparent()
    {
        // Hides a matched card; with SetOpaque it makes the miss blink.
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.color = new Color(1f, 1f, 1f, 0f);
    }

    public void SetOpaque()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
    }

    public void Explode()
    {
        Instantiate(explosion, transform.position, transform.rotation);
    }

    public void DestroyCard()
    {
        Destroy(this.gameObject);
    }
}
