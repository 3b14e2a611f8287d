/*
 * Each frame, this object snaps onto the Ball-tagged object found in Start.
 */
using UnityEngine;

public class MoveWithBall : MonoBehaviour {

    private BallBase ball;
	void Start () {
        ball = GameObject.FindWithTag("Ball").GetComponent<BallBase>();
	}
	
	void Update () {
        transform.position = ball.transform.position;
	}
}
