/*
 * Drives two child BalancingScript platforms as a see-saw. Start finds which child is the left one
 * by its myPosition, caches both platforms, passes them moveSpeed and records the starting
 * weights. Update acts only when a weight differs from the recorded value and neither platform is
 * moving. It then sets both platform positions, remembers the applied state in checkWeightBalance
 * and records the new weights. A move is skipped if the needed direction is blocked. LateUpdate
 * sets destination positions once, the first frame the weights differ. The blocking-object list
 * counts distinct game objects for other scripts.
 */
using UnityEngine;
using System.Collections.Generic;

public class BalancePlatforms : MonoBehaviour
{

    private BalancingScript LeftBalancePlatformScript;
    private BalancingScript RightBalancePlatformScript;

    private GameObject LeftBalancePlatform;
    private GameObject RightBalancePlatform;

    private List<GameObject> blockingObjects = new List<GameObject>();

    private int weightLeftBefore;
    private int weightRightBefore;

    /// <summary>
    /// Cleared the first time LateUpdate sees unequal weights, so that branch runs at most once per
    /// instance.
    /// </summary>
    private bool doOnce = true;

    [SerializeField, Range(1.0f, 20.0f)] private float moveSpeed = 5f;
    [SerializeField]
    public LayerMask tileLayer;

    /// <summary>
    /// Holds 1 after a left-heavier move, -1 after a right-heavier move and 0 after a balanced
    /// move. It starts at 0, so the balanced cases cannot fire until a tilt has happened.
    /// </summary>
    private int checkWeightBalance;
    private int weightStatus;

    // Use this for initialization
    private void Start()
	{
        // Child order does not matter: the child whose myPosition is left becomes the left script.
        // The object needs at least two children with BalancingScript.
        if (gameObject.transform.GetChild(0).GetComponent<BalancingScript>().myPosition == BalancePlatformPositions.left)
        {
            LeftBalancePlatformScript = gameObject.transform.GetChild(0).GetComponent<BalancingScript>();
            RightBalancePlatformScript = gameObject.transform.GetChild(1).GetComponent<BalancingScript>();
        }
        else
        {
            LeftBalancePlatformScript = gameObject.transform.GetChild(1).GetComponent<BalancingScript>();
            RightBalancePlatformScript = gameObject.transform.GetChild(0).GetComponent<BalancingScript>();
        }

        LeftBalancePlatform = LeftBalancePlatformScript.GetPlatform();
        RightBalancePlatform = RightBalancePlatformScript.GetPlatform();

        LeftBalancePlatformScript.SetMoveSpeed(moveSpeed);
        RightBalancePlatformScript.SetMoveSpeed(moveSpeed);

        // Seeds the recorded weights, so Update stays idle until a weight actually changes.
        setWeightTemp();
    }

	private void LateUpdate()
	{
        if(LeftBalancePlatformScript.GetWeight() != RightBalancePlatformScript.GetWeight() && doOnce)
        {
             doOnce = false;

            if (LeftBalancePlatformScript.GetWeight() > RightBalancePlatformScript.GetWeight())
            {
                LeftBalancePlatformScript.SetDestinatingPosition(BalancePlatformPositions.above);
                RightBalancePlatformScript.SetDestinatingPosition(BalancePlatformPositions.below);
            }
            else if (LeftBalancePlatformScript.GetWeight() < RightBalancePlatformScript.GetWeight())
            {
                LeftBalancePlatformScript.SetDestinatingPosition(BalancePlatformPositions.below);
                RightBalancePlatformScript.SetDestinatingPosition(BalancePlatformPositions.above);
            }
            else if (LeftBalancePlatformScript.GetWeight() == RightBalancePlatformScript.GetWeight())
            {
                LeftBalancePlatformScript.SetDestinatingPosition(BalancePlatformPositions.middle);
                RightBalancePlatformScript.SetDestinatingPosition(BalancePlatformPositions.middle);
            }

        }
        
    }

    private void Update()
    {
        // Compares against the weights recorded at the last applied move, not the last frame. A
        // change that arrives while a platform is moving, or while the move is blocked, stays
        // pending and is checked again every frame.
        if (weightLeftBefore != LeftBalancePlatformScript.GetWeight() || weightRightBefore != RightBalancePlatformScript.GetWeight())
        {       
                //Links zu schwer gegenber Rechts

            if (LeftBalancePlatformScript.isMoving == false && RightBalancePlatformScript.isMoving == false)
            {

                // Example: weights 2 and 1, state 0, left not blocked downward, right not blocked
                // upward. Left gets above, right gets below, the state becomes 1 and 2/1 is
                // recorded. A second left-heavier change is ignored until the state leaves 1.
                if (LeftBalancePlatformScript.GetWeight() > RightBalancePlatformScript.GetWeight() && checkWeightBalance != 1 && LeftBalancePlatformScript.downIsBlocked == false && RightBalancePlatformScript.upIsBlocked == false)
                {
                   
                    if (weightLeftBefore < weightRightBefore)
                    {
                        LeftBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.above);
                        RightBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.below);
                    }
                    else
                    {
                        LeftBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.above);
                        RightBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.below);
                    }
                    checkWeightBalance = 1;

                    setWeightTemp();
                    DebugTORDALOR.Log("case 1");

                }
                else if (LeftBalancePlatformScript.GetWeight() < RightBalancePlatformScript.GetWeight() && checkWeightBalance != -1 && LeftBalancePlatformScript.upIsBlocked == false && RightBalancePlatformScript.downIsBlocked == false)
                {
                   
                    if (weightLeftBefore > weightRightBefore)
                    {
                        LeftBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.below);
                        RightBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.above);
                    }
                    else
                    {
                        LeftBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.below);
                        RightBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.above);
                    }
                    checkWeightBalance = -1;

                    setWeightTemp();
                    DebugTORDALOR.Log("case 2");
                }
                else
                {
                    //Gleich Schwer

                    if (LeftBalancePlatformScript.GetWeight() == RightBalancePlatformScript.GetWeight() && (weightLeftBefore > LeftBalancePlatformScript.GetWeight() || weightRightBefore < RightBalancePlatformScript.GetWeight()) && checkWeightBalance != 0 && LeftBalancePlatformScript.upIsBlocked == false && RightBalancePlatformScript.downIsBlocked == false)
                    {                          
                            // Case 3: weights are equal and the left side lost weight or the right
                            // gained since the record, e.g. record 2/1 becoming 1/1. It needs a
                            // state other than 0, left not blocked upward and right not blocked
                            // downward.
                            LeftBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.middle);
                            RightBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.middle);
                            setWeightTemp();
                            DebugTORDALOR.Log("case 3");
                            checkWeightBalance = 0;                                    
                    }
                    else if (LeftBalancePlatformScript.GetWeight() == RightBalancePlatformScript.GetWeight() && (weightLeftBefore < LeftBalancePlatformScript.GetWeight() || weightRightBefore > RightBalancePlatformScript.GetWeight()) && checkWeightBalance != 0 && LeftBalancePlatformScript.downIsBlocked == false && RightBalancePlatformScript.upIsBlocked == false)
                    {
                            // Case 4 mirrors case 3: e.g. record 1/2 becoming 2/2, with left not
                            // blocked downward and right not blocked upward.
                            LeftBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.middle);
                            RightBalancePlatformScript.SetPlatformPosition(BalancePlatformPositions.middle);
                            setWeightTemp();
                            DebugTORDALOR.Log("case 4");
                            checkWeightBalance = 0;
                        
                    }
                }
            }

        }
        
    }

    /// <summary>
    /// Sets the baseline that Update compares current weights against.
    /// </summary>
    public void setWeightTemp()
    {
        weightLeftBefore = LeftBalancePlatformScript.GetWeight();
        weightRightBefore = RightBalancePlatformScript.GetWeight();
    }

    /// <summary>
    /// Each GameObject is stored once, so several colliders on one object count as one.
    /// </summary>
    public void AddBlockingObject(Collider2D _col)
    {
        if (!blockingObjects.Contains(_col.gameObject))
        {
            blockingObjects.Add(_col.gameObject);
        }
    }

    public void RemoveBlockingObject(Collider2D _col)
    {
        if (blockingObjects.Contains(_col.gameObject))
        {
            blockingObjects.Remove(_col.gameObject);
        }
    }

    /// <summary>
    /// Number of distinct game objects currently registered.
    /// </summary>
    public int GetCountOfBlockingObjects()
    {
        return blockingObjects.Count;
    }

    public bool ContainsblockingObject(Collider2D _col)
    {
        return blockingObjects.Contains(_col.gameObject);
    }


}
