/*
 * Creates an arrow from a prefab on Awake, parents it to this object, and keeps its Animator. The
 * show property hides or shows the arrow by turning its first SpriteRenderer on or off, and passes
 * the same value to the Animator's Show bool. Setting show before Awake has run would fail,
 * because the Animator is only found there.
 */
using UnityEngine;

public class ArrowIndicator : MonoBehaviour
{
    [SerializeField]
    private GameObject passArrowPrefab;
    private Animator arrowAnimator;
    private bool isShown;

    [SerializeField]
    public bool show
    {
        get
        {
            return isShown;
        }
        set
        {
            isShown = value;
            if (value)
            {
                arrowAnimator.GetComponentInChildren<SpriteRenderer>().enabled = true;
            }
            else
            {
                arrowAnimator.GetComponentInChildren<SpriteRenderer>().enabled = false;
            }
            arrowAnimator.SetBool("Show", value);
        }
    }

    void Awake()
    {
        GameObject arrow = Instantiate(passArrowPrefab, transform.position, transform.rotation) as GameObject;
        arrow.transform.parent = transform;

        arrowAnimator = arrow.GetComponent<Animator>();
        // The scale is set on this parent after the arrow is attached, so the arrow child is
        // enlarged by 1.2 as well.
        transform.localScale = new Vector3(1.2f, 1.2f, 1f);
    }
}
