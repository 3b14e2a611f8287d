/*
 * Makes a spike lethal. A ball hitting it is spiked unless game time is over. An enemy touching
 * it, by collision or trigger, dies with an upward push of 8 from a point 0.75 above the spike,
 * and the mindthegap achievement progress goes up by 1. A player entering its trigger dies with a
 * push of 0.5 from 1 unit above. The ball reference is taken from the level controller at Start.
 */
using UnityEngine;

public class SpikeCollision : MonoBehaviour
{
    private BallBase ball;

    private void Start()
    {
        ball = LevelController.instance.ball;
    }

    protected void OnCollisionEnter2D(Collision2D collider)
    {
        if (collider.gameObject.CompareTag("Ball"))
        {
            // Once game time is over, ball contact with spikes is ignored.
            if (!LevelController.gametimeIsOver)
            {
                ball.SpikedBall();
            }
        }
        else if (collider.gameObject.CompareTag("Enemy"))
        {
            // The Enemy component may sit on the touched collider's object or on its parent. The
            // object is checked first, and at most one Enemy dies per contact.
            if (collider.gameObject.GetComponent<Enemy>() != null)
            {
                collider.gameObject.GetComponent<Enemy>().Die(Vector3.up * 8f, new Vector3(transform.position.x, transform.position.y + 0.75f));
                GameController.UpdateLocalAchievementProgressDirect("mindthegap", 1);
            }
            else if (collider.transform.parent.GetComponent<Enemy>() != null)
            {
                collider.transform.parent.GetComponent<Enemy>().Die(Vector3.up * 8f, new Vector3(transform.position.x, transform.position.y + 0.75f));
                GameController.UpdateLocalAchievementProgressDirect("mindthegap", 1);
            }
        }
    }

    protected void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Enemy"))
        {
            if (collider.gameObject.GetComponent<Enemy>() != null)
            {
                collider.gameObject.GetComponent<Enemy>().Die(Vector3.up * 8f, new Vector3(transform.position.x, transform.position.y + 0.75f));
                GameController.UpdateLocalAchievementProgressDirect("mindthegap", 1);
            }
            else if (collider.transform.parent.GetComponent<Enemy>() != null)
            {
                collider.transform.parent.GetComponent<Enemy>().Die(Vector3.up * 8f, new Vector3(transform.position.x, transform.position.y + 0.75f));
                GameController.UpdateLocalAchievementProgressDirect("mindthegap", 1);
            }
        }
        else if (collider.gameObject.CompareTag("Player"))
        {
            if (collider.transform.GetComponentInChildren<PlayerController>() != null)
            {
                collider.transform.GetComponentInChildren<PlayerController>().Die(Vector3.up * 0.5f, (Vector2)new Vector3(transform.position.x, transform.position.y + 1f));
            }
        }
    }
}
