/*
 * Keeps this object beside attachedEnemy every frame. xOffset is multiplied by the enemy's x
 * scale, so a negative scale mirrors it, and yOffset is subtracted.
 */
using UnityEngine;

public class MoveWithEnemy : MonoBehaviour {
    public GameObject attachedEnemy;

    public float xOffset;
    public float yOffset;
	
	void Update () {
        transform.position = new Vector3(attachedEnemy.transform.position.x + attachedEnemy.transform.localScale.x * xOffset, 
            attachedEnemy.transform.position.y - yOffset, attachedEnemy.transform.position.z);
    }
}
