/*
 * A sprite button that tints while hovered, grows while pressed, and on release sends its
 * configured message name to the target object.
 */
using UnityEngine;

public class UIButton : MonoBehaviour
{
    [SerializeField]
    private GameObject targetObject;
    [SerializeField]
    private string targetMessage;

    public Color highlightColor = Color.cyan;

    public void OnMouseEnter()
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        // Objects without a SpriteRenderer keep only the scale and message behaviour.
        if (sprite != null)
        {
            sprite.color = highlightColor;
        }
    }

    public void OnMouseExit()
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            sprite.color = Color.white;
        }
    }

    public void OnMouseDown()
    {
        transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
    }

    public void OnMouseUp()
    {
        transform.localScale = Vector3.one;

        if (targetObject != null)
        {
            // SendMessage calls every method of that name on the target's components.
            targetObject.SendMessage(targetMessage);
        }
    }


}
