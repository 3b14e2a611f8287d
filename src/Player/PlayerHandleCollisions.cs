/*
 * Kills the attached player on contact with spikes or stones, using the velocity stored in
 * LateUpdate, so it reflects the motion before the impact.
 */
using UnityEngine;

public class PlayerHandleCollisions : MonoBehaviour {
    private PlayerController myPC;
    private Vector2 lastVelocity;

    private void Start() {
        myPC = GetComponentInChildren<PlayerController>();
    }

    private void OnCollisionEnter2D(Collision2D col) {
        if (myPC != null) {
            if (col.gameObject.CompareTag("Spike")) {
                // Spikes burst the player at half its last velocity from one unit above its
                // position and add achievement progress.
                myPC.Die((Vector3)(lastVelocity * 0.5f), new Vector3(transform.position.x, transform.position.y + 1f));
                GameController.UpdateLocalAchievementProgressDirect("mindthegap", 1.0f);
            } else if (col.gameObject.CompareTag("Stone")) {
                myPC.Die(col.gameObject.rigidbody2D.velocity, col.gameObject.transform.position);
            }
        }
    }

    private void LateUpdate() {
        lastVelocity = rigidbody2D.velocity;
    }
}
