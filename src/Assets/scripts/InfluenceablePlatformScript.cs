/*
 * Turns a platform in 90-degree steps when the ball hits it hard enough. InflPlatform_Collider on
 * a child forwards its collision and trigger events to InfluenceablePlatform on the parent. A fast
 * hit picks +90 or -90 from the ball's quadrant around the Middle child, and Update slerps to that
 * angle over 2 / rotationSpeed seconds. Overlapping BalancePlatform pieces and resting stones set
 * per-quadrant block flags that stop a turn from the level position. Touching most other objects
 * mid-turn sends the platform back to the angle it started from.
 */
using UnityEngine;

namespace TORDALOR
{ 
    public class InflPlatform_Collider : MonoBehaviour
    {
        /// <summary>
        /// Start requires this object to have a parent that carries InfluenceablePlatform.
        /// </summary>
        InfluenceablePlatform platformScript;

        private void Start()
        {
            platformScript = transform.parent.GetComponent<InfluenceablePlatform>();
        }

        private void OnCollisionEnter2D(Collision2D collider)
        {
            platformScript.CollisionEnter2D(collider);
        }
        private void OnTriggerEnter2D(Collider2D collider)
        {
            platformScript.TriggerEnter2D(collider);
        }
        private void OnTriggerExit2D(Collider2D collider)
        {
            platformScript.TriggerExit2D(collider);
        }
        private void OnCollisionExit2D(Collision2D collider)
        {
            platformScript.CollisionExit2D(collider);
        }
    }
    public class InfluenceablePlatform : MonoBehaviour
    {
        /// <summary>
        /// A turn lasts 2 / rotationSpeed seconds: 10 gives 0.2 s.
        /// </summary>
        [Range(1f,20f)]
        [SerializeField]
        private float rotationSpeed = 10;

        private SpriteRenderer[] myRenderer;
        private Vector3 startPosition;

        private GameObject middlePart;

        private float startRotationZ;
        private float targetRotationZ;

        /// <summary>
        /// Minimum ball speed, on entering or leaving contact, for a hit to turn the platform.
        /// </summary>
        [SerializeField]
        private float burstThreshold;
        /// <summary>
        /// Seconds since the turn began, or -1 when idle. It starts at 0, so the first frames slerp
        /// toward the starting angle and then settle at -1.
        /// </summary>
        private float moveTimer;
        /// <summary>
        /// Scales elapsed time so that a reversal takes as long as the turn had lasted. With a 0.2
        /// s duration interrupted after 0.05 s, the factor is 4 and the return takes 0.05 s.
        /// </summary>
        private float moveTimerCancelFactor;
        private const float MOVE_TIMER_RESET_VALUE = -1f;

        private Quaternion oldRotation;

        /// <summary>
        /// Vertical direction sign from BallBase, refreshed each Update once a ball has touched the
        /// platform.
        /// </summary>
        private int ballDirection;

        private BallBase ball;

        /// <summary>
        /// Checked only for turns from 0 or 180. Top-right or down-left blocks +90; top-left or
        /// down-right blocks -90.
        /// </summary>
        private bool topLeftBlock  ;
        private bool topRightBlock ;
        private bool downLeftBlock ;
        private bool downRightBlock;

        private GameObject cleftEnd;
        private GameObject crightEnd;
        private GameObject cmiddlePart;

        /// <summary>
        /// Angle the current turn started from; a reversal targets it.
        /// </summary>
        private float positionAlphaZ;

        public bool isRotating;

        private bool rockOnPlatform;
        private float oldRockposition;
        private GameObject rockObject;

        private void Start()
        {
            moveTimerCancelFactor = 1f;
            middlePart = transform.FindChild("Middle").gameObject;
            targetRotationZ = transform.rotation.eulerAngles.z;
            oldRotation = transform.rotation;
        }

        private void Update()
        {
            // While a stone rests here, any change in its height re-evaluates which top quadrant
            // it blocks.
            if (rockOnPlatform)
            {
                if (oldRockposition != rockObject.transform.position.y)
                {
                    DebugTORDALOR.Log("Updating Rock position " + oldRockposition + " " + rockObject.transform.position.y);
                    blockBecauseOfStone(rockObject);
                    oldRockposition = rockObject.transform.position.y;
                }
            }
            // reset movement
            Quaternion targetRotation = Quaternion.Euler(new Vector3(0f, 0f, targetRotationZ));
            if (moveTimer != MOVE_TIMER_RESET_VALUE)
            {
                moveTimer += Time.deltaTime;
                // Once the scaled time reaches the duration, the platform snaps exactly to the
                // target and becomes idle, so slerp rounding never accumulates.
                if (moveTimer * moveTimerCancelFactor >= 2f / rotationSpeed)
                {
                    transform.rotation = targetRotation;
                    oldRotation = transform.rotation;
                    moveTimer = MOVE_TIMER_RESET_VALUE;
                    moveTimerCancelFactor = 1f;
                    isRotating = false;
                }
                else
                {
                    // The interpolation factor runs from 0 to 1 over the scaled duration, always
                    // from oldRotation, the rotation at turn start.
                    transform.rotation = Quaternion.Slerp(oldRotation, targetRotation, (moveTimer * moveTimerCancelFactor) / (2f / rotationSpeed));
                }
            }

            if (ball != null)
            {
                ballDirection = ball.GetYDirection();
            }
        }

        public void CollisionEnter2D(Collision2D collider)
        {
            // The first ball to touch is cached and polled each frame for its direction.
            if (ball == null && collider.transform.CompareTag("Ball"))
            {
                ball = collider.gameObject.GetComponent<BallBase>();
                ballDirection = ball.GetYDirection();
            }

            if (collider.transform.CompareTag("Ball"))
            {
                // Both the start and the end of a fast contact call HandleCollision.
                if (collider.gameObject.rigidbody2D.velocity.magnitude > burstThreshold )
                {
                    HandleCollision(collider);
                }
            }

            if (collider.transform.CompareTag("Stone") && !isRotating)
            {
                blockBecauseOfStone(collider.transform.gameObject);
                oldRockposition = collider.transform.position.y;
                rockObject = collider.transform.gameObject;
                rockOnPlatform = true;
            }
        }

        public void TriggerEnter2D(Collider2D collider)
        {
            // While idle, an overlapping BalancePlatform piece sets block flags from its extent.
            if (!collider.transform.CompareTag("Ball") && collider.transform.parent != null && !isRotating && collider.transform.parent.transform.CompareTag("BalancePlatform"))
            {
                CheckForBlockingParts(collider);
            }
            // Mid-turn, overlap with anything except a ball, a player or an object named Coin
            // reverses the turn. If moveTimer is still 0, the factor becomes infinite and the next
            // Update snaps to the start angle.
            if (!collider.transform.CompareTag("Ball") && collider.transform.name != "Coin" && isRotating && !collider.transform.CompareTag("Player"))
            {
                targetRotationZ = positionAlphaZ;
                oldRotation = transform.rotation;
                moveTimerCancelFactor = 2f / rotationSpeed / moveTimer;
                moveTimer = 0;
            }
        }

        public void TriggerExit2D(Collider2D collider)
        {
            // Leaving any BalancePlatform piece clears all four flags, including flags set by a
            // stone.
            if (!collider.transform.CompareTag("Ball") && collider.transform.parent != null && collider.transform.parent.transform.CompareTag("BalancePlatform"))
            {
                UnblockParts();
            }
        }

        public void CollisionExit2D(Collision2D collider)
        {
            if (collider.transform.CompareTag("Ball"))
            {
                if (collider.gameObject.rigidbody2D.velocity.magnitude > burstThreshold)
                {
                    HandleCollision(collider);
                }
            }

            if (collider.transform.CompareTag("Stone") && !isRotating)
            {
                UnblockParts();

                rockOnPlatform = false;
                oldRockposition = 0f;
            }
        }

        private void HandleCollision(Collision2D collider)
        {
            Vector3 colliderPos = collider.transform.position;
            Vector3 middlePos = middlePart.transform.position;
            // Rounding and % 360 turn 89.9997 into 90. Only exact multiples of 90 react; a
            // platform resting at 45 ignores hits.
            startRotationZ = Mathf.RoundToInt(transform.rotation.eulerAngles.z) % 360;



            if (startRotationZ == 0 || startRotationZ == 180 || startRotationZ == 360)
            {
                // Ball upper-left while moving down, or lower-right, turns +90. Lower-left, or
                // upper-right while moving down, turns -90. A blocked turn still restarts the
                // timer, so Update slerps toward the unchanged target.
                if ((colliderPos.x < middlePos.x && colliderPos.y > middlePos.y && ballDirection < 0) ||
                    (colliderPos.x > middlePos.x && colliderPos.y < middlePos.y))
                {
                    if (!topRightBlock && !downLeftBlock)//If block there, nearly no rotation
                    {
                        targetRotationZ = startRotationZ + 90f;
                    }
                }
                else if ((colliderPos.x < middlePos.x && colliderPos.y < middlePos.y) ||
                        (colliderPos.x > middlePos.x && colliderPos.y > middlePos.y && ballDirection < 0))
                {
                    if (!topLeftBlock && !downRightBlock)
                    {
                        targetRotationZ = startRotationZ - 90f;
                    }
                }


                positionAlphaZ = startRotationZ;
                moveTimer = 0f;
                isRotating = true;
            }

            else if (startRotationZ == 270 || startRotationZ == 90)
            {
                // From 90 or 270 the quadrant mapping is inverted, and neither ball direction nor
                // block flags apply. The target may leave 0..360 (for example -90), which
                // Quaternion.Euler accepts.
                if ((colliderPos.x < middlePos.x && colliderPos.y > middlePos.y) || 
                    (colliderPos.x > middlePos.x && colliderPos.y < middlePos.y))
                {
                    targetRotationZ = startRotationZ - 90f;
                }
                else if ((colliderPos.x < middlePos.x && colliderPos.y < middlePos.y) || 
                    (colliderPos.x > middlePos.x && colliderPos.y > middlePos.y))
                {
                    targetRotationZ = startRotationZ + 90f;
                }
                positionAlphaZ = startRotationZ;
                moveTimer = 0f;
                isRotating = true;
            }
        }

        /// <summary>
        /// Uses the other platform's Left and Right children and their renderer bounds as its x
        /// extent. If a platform above spans 2..6 and Middle is at 4, both top flags are set; one
        /// lying entirely left of Middle sets only topLeft. Flags are only set here and cleared by
        /// UnblockParts.
        /// </summary>
        private void CheckForBlockingParts(Collider2D collider)
        {
            cleftEnd = collider.gameObject.transform.parent.transform.FindChild("Left").gameObject;
            crightEnd = collider.gameObject.transform.parent.transform.FindChild("Right").gameObject;

            Vector3 otherPlatformPos = collider.transform.position;
            Vector3 middlePos = middlePart.transform.position;

            
            float cLeftBounds = cleftEnd.transform.position.x - cleftEnd.renderer.bounds.extents.x;
            float cRighttBounds = crightEnd.transform.position.x + crightEnd.renderer.bounds.extents.x;
            if (otherPlatformPos.y > middlePos.y)
            {
                if (cRighttBounds < middlePos.x)
                {
                    topLeftBlock = true;
                }
                else if (cLeftBounds > middlePos.x)
                {
                    topRightBlock = true;
                }
                else if (cLeftBounds < middlePos.x && middlePos.x < cRighttBounds)
                {
                    topRightBlock = true;
                    topLeftBlock = true;
                }
            }
            else if (otherPlatformPos.y < middlePos.y)
            {
                if (cRighttBounds < middlePos.x)
                {
                    downLeftBlock = true;
                }
                else if (cLeftBounds > middlePos.x)
                {
                    downRightBlock = true;
                }
                else if (cLeftBounds < middlePos.x && middlePos.x < cRighttBounds)
                {
                    downRightBlock = true;
                    downLeftBlock = true;
                }
            }
        }

        private void UnblockParts()
        {
            topLeftBlock = false;
            topRightBlock = false;
            downLeftBlock = false;
            downRightBlock = false;
        }

        /// <summary>
        /// Compares against the platform's own position, not Middle. It sets one top flag and
        /// clears the other; a stone at or below the pivot, or at its exact x, changes nothing.
        /// </summary>
        private void blockBecauseOfStone(GameObject rock)
        {
            if (rock.transform.position.x < transform.position.x && rock.transform.position.y > transform.position.y)
            {
                topLeftBlock = true;
                topRightBlock = false;
            }
            else if (rock.transform.position.x > transform.position.x && rock.transform.position.y > transform.position.y)
            {
                topRightBlock = true;
                topLeftBlock = false;
            }
        }
    }
}
