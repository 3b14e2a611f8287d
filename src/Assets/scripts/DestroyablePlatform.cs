/*
 * Builds a breakable platform from Left, Middle and Right child pieces laid out for a configured
 * size, adds a box collider and breaks on hard hits. A Stone faster than burstThreshold destroys
 * it at once. A fast Ball that hits from a valid side swaps in cracked sprites, plays a crumble
 * and sets isDestroyed. Update then shakes the platform around startPosition and spawns debris
 * once. After destroyedTimerMax seconds it disables the collider, spawns an explosion, shrinks the
 * platform and destroys it when the x scale reaches 0.2.
 */
using UnityEngine;

public class DestroyablePlatform : MonoBehaviour
{
    private GameObject The_Left;
    private GameObject The_Right;
    private GameObject The_Middle;
    private bool isDestroyed;
    private bool sandExplosionFXCreated;
    private bool sandDebrisFXCreated;
    private float destroyedTimer;
    private BoxCollider2D myCol;


    [SerializeField]
    private AudioClip[] crumble;
    [SerializeField]
    private Sprite[] replacementSprites;
    [SerializeField]
    private GameObject sandExplosionFX;
    [SerializeField]
    private GameObject sandDebrisFX;
    [SerializeField, Range(0.0f, 1.0f)] private float volume = 1f;
    [SerializeField]
    private float burstThreshold;
    /// <summary>
    /// size counts pieces: two end caps plus size-2 middle pieces. Clones fill otherMiddleParts at
    /// indices 1 to size-3, at most 7, and slot 0 is never used.
    /// </summary>
    [SerializeField, Range(2, 10)] private int size = 3;
    float leftBorderX;
    float reightBorderX;

    private GameObject[] otherMiddleParts = new GameObject[9];

    private Vector3 startPosition;
    private float destroyedTimerMax = 0.8f;
    private float scaleSpeed = 5.0f;

    // Use this for initialization
    private void Start()
    {
        The_Left = transform.FindChild("Left").gameObject;
        The_Right = transform.FindChild("Right").gameObject;
        The_Middle = transform.FindChild("Middle").gameObject;

        startPosition = transform.position;



        // Width of the middle run only. Example: size 5 with a middle piece 1 unit wide gives 3.
        float platformSize = (size-2) * The_Middle.renderer.bounds.size.x;

        // The end caps sit just outside the middle run, centred on the start position. Example:
        // with a run of 3 and a left cap 1 unit wide, the left cap centre is at x-1.5-0.5 = x-2.
        The_Left.transform.position = new Vector2(startPosition.x - platformSize / 2 - The_Left.renderer.bounds.size.x / 2, startPosition.y);

        The_Right.transform.position = new Vector2(startPosition.x + platformSize / 2 + The_Right.renderer.bounds.size.x / 2, startPosition.y);

        if (size == 2)
        {
            The_Middle.SetActive(false);
        }
        else if (size >= 3)
        {
            // The original Middle becomes the leftmost middle piece. Example: size 5 and width 1
            // put it at x-1, and the clones i=1,2 at x and x+1.
            The_Middle.transform.position = new Vector2(transform.position.x - platformSize / 2 + 1 * The_Middle.renderer.bounds.size.x /2, transform.position.y);
            for (int i = 1; i <= size-3; i++)
            {
                otherMiddleParts[i] = Instantiate(The_Middle, new Vector2(transform.position.x - platformSize / 2 + The_Middle.renderer.bounds.size.x / 2 + i * The_Middle.renderer.bounds.size.x, transform.position.y), The_Middle.transform.parent.transform.localRotation) as GameObject;
                otherMiddleParts[i].transform.parent = The_Middle.transform.parent;
                otherMiddleParts[i].GetComponent<SpriteRenderer>().sprite = The_Middle.GetComponent<SpriteRenderer>().sprite;
            }
        }

        myCol = gameObject.AddComponent<BoxCollider2D>();

       

        // The collider spans the middle run plus 83% of both cap widths, and 67% of the middle
        // height. Example: a run of 3 and caps 1 unit wide give a width of 4.66.
        myCol.size = new Vector2(platformSize + (The_Left.renderer.bounds.size.x + The_Right.renderer.bounds.size.x) * 0.83f, The_Middle.renderer.bounds.size.y * 0.67f);

        myCol.center = new Vector2(myCol.center.x, myCol.center.y - 0.11f);



        ParticleSystem particle = GetComponentInChildren<ParticleSystem>();
        // The emitter is scaled to the collider and its rate is multiplied by size, so more pieces
        // emit more particles. A child ParticleSystem must exist.
        particle.transform.localScale = new Vector3(myCol.size.x, myCol.size.y, 1f);
        //Anpassung der partikelemitterrate

        particle.emissionRate = particle.emissionRate * size;
    }

    private void Update()
    {
        //Shaking

        if (isDestroyed)
        {
            destroyedTimer += Time.deltaTime;
            // The offsets are measured from startPosition, so the shake never drifts: amplitude
            // 0.05 at 30 rad/s in x and 1/30 at 10 rad/s in y.
            transform.position = new Vector3(startPosition.x + Mathf.Sin(Time.time * 30) / 20, startPosition.y + Mathf.Cos(Time.time * 10) / 30, transform.position.z);
            
            //Debris SandEffekt
            if (!sandDebrisFXCreated)
            {
                Instantiate(sandDebrisFX, transform.position, transform.rotation);

                Instantiate(sandDebrisFX, new Vector2(transform.position.x - 1f,transform.position.y), transform.rotation);
                Instantiate(sandDebrisFX, new Vector2(transform.position.x + 1f, transform.position.y), transform.rotation);

                sandDebrisFXCreated = true;
            }

        }

        //Kill After Shaking
        if (destroyedTimer > destroyedTimerMax)
        {
            // destroyedTimer only grows while isDestroyed, so shrinking starts 0.8 s after the
            // break. At 5 units per second, a scale of 1 reaches 0.2 in about 0.16 s.
            myCol.enabled = false;
            transform.localScale -= Vector3.one * scaleSpeed * Time.deltaTime;

            if (!sandExplosionFXCreated)
            {
                Instantiate(sandExplosionFX, transform.position, transform.rotation);
                sandExplosionFXCreated = true;
            }
        }

        if (transform.localScale.x <= 0.2f)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Skips the sprite swap, sound, shake and debris of the normal break.
    /// </summary>
    private void DestroyInstantly()
    {
        myCol.enabled = false;

        if (!sandExplosionFXCreated)
        {
            Instantiate(sandExplosionFX, transform.position, transform.rotation);
            sandExplosionFXCreated = true;
        }

        Destroy(gameObject);
        
    }

    /// <summary>
    /// Entering and leaving contacts run the same check, so a fast exit can also break the
    /// platform.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collider)
    {
        HandleCollision(collider);
    }

    private void OnCollisionExit2D(Collision2D collider)
    {
        HandleCollision(collider);
    }

    private void HandleCollision(Collision2D collider)
    {
        if (collider.transform.CompareTag("Stone"))
        {
            // SetValuesForCol runs on every stone contact, before the speed test.
            collider.gameObject.GetComponent<Stone>().SetValuesForCol();

            // A fast stone breaks the platform even if it is already crumbling.
            if (collider.gameObject.rigidbody2D.velocity.magnitude > burstThreshold)
            {
                DestroyInstantly();
                return;
            }
        }

        if (collider.transform.CompareTag("Ball"))
        {

            if (!isDestroyed && collider.gameObject.rigidbody2D.velocity.magnitude > burstThreshold)
            {
                int movingDirection = collider.gameObject.GetComponent<BallBase>().GetYDirection();
                Vector3 playerPosition = collider.transform.position;

                float middlePartsYPosition = The_Middle.transform.position.y;
                float topEndOfPlattform = middlePartsYPosition + The_Middle.renderer.bounds.extents.y;
                float bottomEndOfPlattform = middlePartsYPosition - The_Middle.renderer.bounds.extents.y;
                float leftBorderXPosition = The_Left.transform.position.x - The_Left.renderer.bounds.extents.x;
                float reightBorderXPosition = The_Right.transform.position.x + The_Right.renderer.bounds.extents.x;

                // && binds tighter than ||, so there are four alternatives: a negative Y direction
                // while above the middle, a positive one while below it, or the ball level with
                // the platform and beyond the left or right outer edge.
                if (movingDirection < 0 && playerPosition.y > middlePartsYPosition || movingDirection > 0 && playerPosition.y < middlePartsYPosition || (playerPosition.x <= leftBorderXPosition && playerPosition.y >= bottomEndOfPlattform && playerPosition.y <= topEndOfPlattform) || (playerPosition.x >= reightBorderXPosition && playerPosition.y >= bottomEndOfPlattform && playerPosition.y <= topEndOfPlattform))
                {
                    The_Left.GetComponent<SpriteRenderer>().sprite = replacementSprites[0];
                    The_Middle.GetComponent<SpriteRenderer>().sprite = replacementSprites[1];
                    The_Right.GetComponent<SpriteRenderer>().sprite = replacementSprites[2];
                    // replacementSprites needs at least three entries: left, middle and right.
                    for (int i = 1; i <= size - 3; i++)
            		{
                        otherMiddleParts[i].GetComponent<SpriteRenderer>().sprite = replacementSprites[1];
            		}

                    Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(crumble), 1.0f, false);
                    isDestroyed = true;

                    // Only logs positions when the ball is left of the left border; gameplay is
                    // unaffected.
                    if (collider.transform.position.x <= The_Left.transform.position.x - The_Left.renderer.bounds.extents.x)
                    {
                        DebugTORDALOR.Log("BallPosition: " + collider.transform.position.x);
                        DebugTORDALOR.Log("Mittelpunkt Linker Part: " + The_Left.transform.position.x);
                        DebugTORDALOR.Log("Linke Border " + (The_Left.transform.position.x - The_Left.renderer.bounds.extents.x));
                    }
                }
            }
        }
    }
}
