/*
 * Tracks whether a Player-tagged trigger is overlapping. col keeps the last player that entered
 * even after it leaves.
 */
using UnityEngine;

public class CollisionDetectionWithPlayer : MonoBehaviour {
   
    public bool isCollided;
    [HideInInspector]
    public GameObject col;

    private void OnTriggerEnter2D(Collider2D _col)
    {
        if (_col.gameObject.CompareTag("Player"))
        {
            this.isCollided = true;
            col = _col.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D _col)
    {
        if (_col.gameObject.CompareTag("Player"))
        {
            this.isCollided = false;
        }
    }
}
