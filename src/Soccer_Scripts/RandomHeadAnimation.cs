/*
 * Gives the Animator's Random integer a new value every frame, drawn from randomMin up to but not
 * including randomMax, so 1 to 7 by default.
 */
using UnityEngine;

public class RandomHeadAnimation : MonoBehaviour
{    
    private Animator anim;

    [SerializeField]
    private int randomMin = 1;
    [SerializeField]
    private int randomMax = 8;

    private void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetInteger("Random", Random.Range(randomMin, randomMax));
    }

    private void Update()
    {
        anim.SetInteger("Random", Random.Range(randomMin, randomMax));
    }

    public void Randomize()
    {
    }
}
