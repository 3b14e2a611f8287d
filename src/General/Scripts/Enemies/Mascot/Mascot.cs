/*
 * Enemy of type MASCOT that turns toward the ball each frame while lookAtBallEnabled is set. Its
 * movement can be stopped for a celebration, and its death takes 5 off the game time.
 */
using UnityEngine;

public class Mascot : Enemy {
    protected override void SetEnemyType()
    {
        enemyType = EnemyType.MASCOT;
    }
    [SerializeField]
    private GameObject starFX;
    private bool lookAtBallAtStart;
    // Use this for initialization
    void Start()
    {
        base.Start();

        lookAtBallAtStart = transform.GetComponent<Enemy>().lookAtBallEnabled;

    }

    void Update () {
        if (lookAtBallEnabled)
        {
            LookAtBall();
        }
	}
    public void StopMovingForCelebration()
    {
        myMovement.SetMoveSpeed(0);
        myMovement.SetMoveState(EnemyMovement.MoveState.NONE);
    }


	public override void Die(Vector3 burstVelocity, Vector3 burstPosition){
		base.Die (burstVelocity, burstPosition);

		LevelInformation.instance.AddToGameTime(-5);
	}
}
