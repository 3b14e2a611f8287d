/*
 * Goalkeeper enemy that watches the ball through its trigger collider. It predicts where the ball
 * will reach its x position and fires kick, punch or jump block animations when the ball comes
 * near. Once the ball burns, UnlockGoal hides the keeper bar, stops blocking and hands the body to
 * physics. A ball hit raises the static OnKeeperGotShot event, and it counts as a normal enemy hit
 * only when the level reports the goal unlocked.
 */
using UnityEngine;

public class Keeper : Enemy
{

    private Vector2 ballTargetPosition = Vector2.zero;
    BoxCollider2D detectionObject;
    BoxCollider2D stabilisationCol;

    private bool goalUnlocked;
	
    public delegate void KeeperAction(bool goalWasUnlocked);
    public static event KeeperAction OnKeeperGotShot;

    private RadialBar keeperBar;

    public bool GetGoalUnlocked(){
        return goalUnlocked;
    }


    void Awake(){
        base.Awake();

        // Replaced with an empty handler so that invoking it in BallCollision never meets null.
        // This also drops any handlers added before this Awake.
        Keeper.OnKeeperGotShot = (a) => {};
    }

    protected override void SetEnemyType(){
        enemyType = EnemyType.KEEPER;
    }

    void Start () {
        base.Start();

	    BoxCollider2D[] cols =  GetComponents<BoxCollider2D>();

	    // Expects two BoxCollider2D components: the trigger one detects the ball and the other is
	    // the solid body.
	    if(cols[0].isTrigger){
            detectionObject = cols[0];
            stabilisationCol = cols[1];
        }else{
            detectionObject = cols[1];
            stabilisationCol = cols[0];
        }

        keeperBar = GameObject.Find("Radial Bar Keeper").GetComponent<RadialBar>();
	}

    void Update(){
        if(ball.GetBallBurning()  && !goalUnlocked){
            UnlockGoal();
        }
    }

    public void UnlockGoal(){
        keeperBar.Hide();
        goalUnlocked = true;
        animator.SetBool("noBlock", true);
        detectionObject.enabled = false;
        this.rigidbody2D.isKinematic = false;
        // The solid collider becomes 1.5 tall, centred at y 0.8, now that the body is no longer
        // kinematic.
        stabilisationCol.size = new Vector2(stabilisationCol.size.x, 1.5f);
        stabilisationCol.center = new Vector2(stabilisationCol.center.x, 0.8f);
    }

	void OnTriggerStay2D(Collider2D col){
        if (col.CompareTag("Ball"))
        {

            // A resting ball clears the cached prediction, and so does a ball not moving right (in
            // the else branch). Each new rightward flight therefore gets a fresh prediction.
            if (col.rigidbody2D.velocity == Vector2.zero)
            {
                ballTargetPosition = Vector2.zero;
            }

            if (col.rigidbody2D.velocity.x > 0)
            {

                // This equals velocity.x times deltaTime, the ball's x step for one frame.
                // colliderPosition is the ball moved one step ahead.
                float travelDistance = col.rigidbody2D.velocity.normalized.x * (col.rigidbody2D.velocity.magnitude * Time.deltaTime);

                Vector2 colliderPosition = (Vector2)col.transform.position + new Vector2(travelDistance, 0);

                // The prediction is made once per flight, stepping one frame at a time, up to 60,
                // until the predicted x reaches the keeper. Example: a ball at x 0 moving 10
                // units/s at deltaTime 0.02, with the keeper at x 5, stops at i = 25.
                if (ballTargetPosition == Vector2.zero)
                {
                    int i = 1;
                    Vector3 prediction = PredictRigidbody2DPosition(col.rigidbody2D, i);

                    while (prediction.x < this.transform.position.x && i < 60)
                    {
                        i++;
                        prediction = PredictRigidbody2DPosition(col.rigidbody2D, i);
                    }

                    ballTargetPosition = prediction;
                }

                if (!goalUnlocked)
                {
                    // Bands relative to the keeper's y: kick for -2 to 0.9 and punch for 0.9 to
                    // 1.5. Jump covers everything else below 3.3, which means targets at or below
                    // -2 and those from 1.5 to 3.3.
                    if (ballTargetPosition.y < this.transform.position.y + 0.9f && ballTargetPosition.y > this.transform.position.y - 2f)
                    {
                        // A block fires once the projected ball is within 1 unit plus
                        // travelDistance squared times a factor: 15 for kick, 5 for punch, 25 for
                        // a low jump and 35 for a high jump. Example: travelDistance 0.2 gives
                        // 0.04 × 15 = 0.6, so a kick starts 1.6 units out.
                        if (colliderPosition.x > this.transform.position.x - 1f - Mathf.Pow(travelDistance, 2) * 15f)
                        {
                            animator.SetTrigger("kickBlock");
                        }
                    }else if(ballTargetPosition.y > this.transform.position.y -2f && ballTargetPosition.y < this.transform.position.y + 1.5f)
                    {
                        if (colliderPosition.x > this.transform.position.x - 1f - Mathf.Pow(travelDistance, 2) * 5f){
                            animator.SetTrigger("punchBlock");
                        }
                    }else if(ballTargetPosition.y < this.transform.position.y + 3.3f)
                    {
                        if(ballTargetPosition.y < this.transform.position.y + -2f)
                        {
                            if (colliderPosition.x > this.transform.position.x - 1f - Mathf.Pow(travelDistance, 2) * 25f)
                            {
                                animator.SetTrigger("jumpBlock");
                            }
                        }else{
                            if (colliderPosition.x > this.transform.position.x - 1f - Mathf.Pow(travelDistance, 2) * 35f)
                            {
                                animator.SetTrigger("jumpBlock");
                            }
                        }
                    }
                }

            } else {
                ballTargetPosition = Vector2.zero;
            }
		}
    }

    /// <summary>
    /// A straight-line extrapolation from the current velocity and frame time; gravity is not
    /// included.
    /// </summary>
    private Vector3 PredictRigidbody2DPosition (Rigidbody2D body, int framesInAdvance = 1) {
        Vector3 predictionTarget = body.transform.position;
        Vector3 deltaPredictionTarget = body.velocity;
        deltaPredictionTarget *= Time.deltaTime;
        deltaPredictionTarget *= framesInAdvance;
        predictionTarget += deltaPredictionTarget;
        return predictionTarget;
    }

    public void BounceBackBall(){
        // Clears the prediction unless the target was above 3.2, so the next trigger stay computes
        // it again.
        if (ballTargetPosition.y < this.transform.position.y + 3.2f)
        {
            ballTargetPosition = Vector2.zero;
        }
    }

    void OnTriggerEnter2D(Collider2D col){
        
	}


	void FixedUpdate(){
	    
	}

	protected override void BallCollision(GameObject _ball){
        // Raised on every hit with the level's unlock state rather than this keeper's own flag.
        // Base hit handling runs only when that state is true.
        OnKeeperGotShot(LevelController.instance.GetGoalUnlocked());
        if (LevelController.instance.GetGoalUnlocked())
        {
            base.BallCollision(_ball);
        }
    }

    /// <summary>
    /// The empty override replaces the base behaviour, so a shoot-through change does nothing to
    /// the keeper.
    /// </summary>
    protected override void SetShootThroughAble(bool _state)
    {
        
    }
}
