using UnityEngine;

/**
 * Utility class for sorting up layers of the player and enemy
 * gameobjects by offsetting the sorting order of their sprites.
 */
public class PlayerSorting : MonoBehaviour
{
    //! a sprite that sholud not modified by this script (i.e. keept in its sorting layer)
    [SerializeField] private Sprite ignoreSprite;

    private void Start()
    {
        // execute the sorting algorithm for all enemys:
        int index = 0;
        // Enemies get indices 0..n-1 and player holders continue from n. Players therefore always
        // get the highest offsets.
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("Enemy")) 
        {
            SetSortingOrderInChildren(obj, index);
            index++;
        }
        
        // execute the sorting algorithm for the local players:
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("PlayerHolder"))
        {
            SetSortingOrderInChildren(obj, index);
            index++;
        }
    }

    private void SetSortingOrderInChildren(GameObject obj, int i)
    {
        // Passing true also includes inactive children, so they keep their place when activated
        // later.
        SpriteRenderer[] renderers = obj.GetComponentsInChildren<SpriteRenderer>(true);

        // iterate through all sprites and set their sorting order according to their
        // original one and the current index of the invoking player/enemy
        foreach (SpriteRenderer renderer in renderers)
        {

            if (renderer.sprite != ignoreSprite)
            {
                // The offset is additive. Example: index 2 turns order 5 into 205. Relative order
                // inside one object survives as long as its orders span fewer than 100.
                renderer.sortingOrder += i * 100;
            }
        }

    }
}
