/*
 * Aiming arrow attached to the ball. Start parents this object to the level's ball and builds a
 * row of nine arrow sprites along local x, each one larger and redder than the last.
 * UpdateShootIndicatorPosition turns the row toward the input point and lights the arrows that lie
 * no farther from the ball than that point. The lit count is stored in activeArrowCount, which
 * GetIndicatorMoreThanOne and GetIndicatorStrength report. Setting IsVisible to false hides every
 * arrow and the start sprite.
 */
using UnityEngine;

public class ShootIndicator : MonoBehaviour
{
    [SerializeField]
    private GameObject arrowPrefab = null;
    [SerializeField]
    private GameObject arrowStartPrefab = null;

    [SerializeField]
    private Sprite normalSprite = null;
    [SerializeField]
    private Sprite gamePadEmptySprite = null;

    [SerializeField]
    private float scaleFactor = 1;

    private float length;

    private BallBase ball = null;
    private GameObject[] arrowInstances = null;
    private float elementOffset;
    private int elementCount;
    private Vector3 scale;
    private SpriteRenderer[] arrowSprites;
    private SpriteRenderer[] arrowSpritesOutline;
    private Color[] arrowColors;

    private SpriteRenderer arrowStartSprite;
    private HUDAnalogPad analogPad;

    public int activeArrowCount { get; private set; }

    public bool isVisible = false;

    /// <summary>
    /// Setting false hides all arrows and makes the start sprite transparent. Setting true shows
    /// nothing by itself; the next UpdateShootIndicatorPosition does that. Start must have built
    /// the arrows before this is set.
    /// </summary>
    public bool IsVisible
    {
        get { return isVisible; }
        set
        {
           isVisible = value;
           if (!value)
           {
               for (int i = 0; i < arrowInstances.Length; i++)
               {
                   arrowInstances[i].renderer.enabled = false;
                   arrowSpritesOutline[i].enabled = false;
               }
               arrowStartSprite.color = new Color(1f, 1f, 1f, 0f);
           }
        }
    }

    private void Start()
    {
        ball = LevelController.instance.ball;
        transform.position = ball.transform.position;
        transform.parent = ball.transform;

        // Spacing is 70% of the prefab's width, which GenerateArrow then multiplies by each
        // arrow's x scale.
        elementOffset = arrowPrefab.renderer.bounds.size.x * .7f;
        elementCount = 9;
        arrowSprites = new SpriteRenderer[elementCount];
        arrowColors = new Color[elementCount];
        arrowSpritesOutline = new SpriteRenderer[elementCount];
        scale = new Vector3(.9f, .65f, .65f);

        arrowStartSprite = arrowStartPrefab.GetComponent<SpriteRenderer>();

        GenerateArrow();
    }

    private void GenerateArrow()
    {
        // The first arrow sits 2 units along x from the ball. Each next arrow moves by
        // elementOffset times the current x scale, and the scale grows by (0.15, 0.1, 0.1) times
        // scaleFactor per arrow.
        Vector3 pos = new Vector3(2, 0);

        arrowInstances = new GameObject[elementCount];

        for (int i = 0; i < elementCount; i++)
        {
            arrowInstances[i] = Instantiate(arrowPrefab, transform.position + pos, Quaternion.identity) as GameObject;
            arrowInstances[i].transform.parent = gameObject.transform;
            arrowInstances[i].transform.localScale = scale;
            arrowInstances[i].renderer.enabled = false;
            arrowSprites[i] = arrowInstances[i].renderer as SpriteRenderer;
            arrowSpritesOutline[i] = arrowInstances[i].transform.GetChild(0).GetComponent<SpriteRenderer>();
            arrowSpritesOutline[i].enabled = false;

            // Green falls with the index: arrow 0 is (1, 1, 0) yellow, and arrow 8 is (1, 1/9, 0).
            arrowColors[i] = new Color(1, 1 - 1 * ((float)i / elementCount), 0f);

            pos.x += elementOffset * scale.x;
            scale += new Vector3(.15f * scaleFactor, .1f * scaleFactor, .1f * scaleFactor);
        }
    }

    private void LateUpdate()
    {
        if (!isVisible)
        {
            if (arrowInstances != null && !arrowInstances[0].renderer.enabled)
                return;
        }
        else if (ball != null)
        {
            
        }
    }

    public void UpdateShootIndicatorPosition()
    {
        Vector3 controlPosition;
        // The on-screen pad, relative mouse and gamepad use the ingame pad point. Otherwise the
        // first touch is used, converted to world space. With neither, the indicator's own
        // position is used, which lights no arrows.
        if (InputController.CompareControlState(ControlState.PAD_ONSCREEN) || InputController.CompareControlState(ControlState.MOUSE_RELATIVE)
               || InputController.useGamepad)
        {
            controlPosition = InputController.IngamePadPosition;
        }
        else if (InputController.instance.Touching(0))
        {
            Vector3 fingerPosition = InputController.instance.TouchPosition(0);
            controlPosition = SoccerUtilities.ScreenToWorldPoint2D(fingerPosition);
        }
        else
        {
            controlPosition = transform.position;
        }

        // Rotates local +x, the axis the arrows were laid along, toward the control point.
        transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(controlPosition.y - transform.position.y, controlPosition.x - transform.position.x) * Mathf.Rad2Deg);
        for (int i = 0; i < elementCount; i++)
        {
            // An arrow lights when its distance from the ball is at most the control point's
            // distance.
            if (Vector3.Distance(transform.position, controlPosition) - Vector3.Distance(transform.position, arrowInstances[i].transform.position) >= 0f)
            {
                arrowInstances[i].renderer.enabled = true;
                arrowSpritesOutline[i].enabled = true;
                arrowSprites[i].sprite = normalSprite;
                arrowSprites[i].color = arrowColors[i];
                // If all nine arrows are within reach, the count is 9.
                if (i == elementCount - 1)
                    activeArrowCount = elementCount;
            }
            else
            {
                // At the first arrow beyond the point, that arrow and all later ones are hidden.
                // With both gamepad and analog pad active, they stay visible as white empty
                // sprites instead. activeArrowCount becomes that index.
                for (int j = i; j < elementCount; j++)
                {
                    if (!InputController.useGamepad || !InputController.useAnalogPad)
                    {
                        arrowInstances[j].renderer.enabled = false;
                        arrowSpritesOutline[j].enabled = false;
                    }
                    else
                    {
                        arrowSprites[j].color = Color.white;
                        arrowSprites[j].sprite = gamePadEmptySprite;
                    }
                }
                activeArrowCount = i;
                break;
            }
        }

        if (activeArrowCount > 0)
            arrowStartSprite.color = new Color(1f,1f,1f,1f);
        else
            arrowStartSprite.color = new Color(1f, 1f, 1f, 0f);

    }

    public bool GetIndicatorMoreThanOne()
    {
        return activeArrowCount > 0;
    }

    public float GetIndicatorStrength()
    {
        // For example, 4 lit arrows give 0.4, and the full row of nine gives 0.9.
        return (float)activeArrowCount / 10;
    }
}
