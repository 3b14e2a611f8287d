/*
 * Shows a non-negative integer with digit sprites. Values 0 to 9 use this object's own renderer;
 * two-digit values use child renderers "0" and "1", placed by the serialized offsets and scaled by
 * the serialized factor. Setting number switches which renderers are enabled.
 */
using UnityEngine;

public class NumberDisplayer : MonoBehaviour {

    [SerializeField]
    private Sprite[] numberSprites = null;

    [SerializeField]
    private float xOffset = 0;
    [SerializeField]
    private float yOffset = 0;
    [SerializeField]
    private float scaleFactor = 0;

    private SpriteRenderer spriteRenderer;
    private SpriteRenderer[] childrenSpriteRenderer = new SpriteRenderer[2];
    private Transform[] childrenTransforms = new Transform[2];

    private int currentNumber;

    public int number
    {
        get { return currentNumber; }
        set
        {
            currentNumber = value;
            if (value >= 0 && value < 10)
            {
                spriteRenderer.enabled = true;
                childrenSpriteRenderer[0].enabled = false;
                childrenSpriteRenderer[1].enabled = false;
                // For a single digit the sprite index equals the value, so numberSprites must hold
                // the digits 0–9 in order.
                spriteRenderer.sprite = numberSprites[value];
            }
            else if (value >= 10)
            {
                spriteRenderer.enabled = false;
                childrenSpriteRenderer[0].enabled = true;
                childrenSpriteRenderer[1].enabled = true;
                // For example, 37 puts numberSprites[3] at (-xOffset, yOffset) and
                // numberSprites[7] at (xOffset, yOffset).
                childrenSpriteRenderer[0].sprite = numberSprites[(int)(value / 10f)];
                childrenTransforms[0].localPosition = new Vector3(-xOffset, yOffset, 0);
                childrenTransforms[0].localScale = Vector3.one * scaleFactor;
                childrenSpriteRenderer[1].sprite = numberSprites[(int)(value % 10f)];
                childrenTransforms[1].localPosition = new Vector3(xOffset, yOffset,0);
                childrenTransforms[1].localScale = Vector3.one * scaleFactor;
            }
            else
            {
                // A negative value hides only the main renderer; the child renderers keep whatever
                // state they had.
                spriteRenderer.enabled = false;
            }
        }
    }

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // The children must be named "0" and "1", and index 0 holds the tens digit.
        childrenSpriteRenderer[0] = transform.FindChild("0").GetComponent<SpriteRenderer>();
        childrenSpriteRenderer[1] = transform.FindChild("1").GetComponent<SpriteRenderer>();
        childrenTransforms[0] = transform.FindChild("0").GetComponent<Transform>();
        childrenTransforms[1] = transform.FindChild("1").GetComponent<Transform>();
    }
}
