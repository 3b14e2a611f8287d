/*
 * Ends a level when the ball enters this goal trigger. It plays cheers, fireworks and music,
 * vibrates, shows confetti and extra objects, kills the keeper, switches to the goal camera and
 * outro menu, and sets the level state to GOAL. The triggered flag lets the sequence run once
 * only; KillBall hides the ball one second later.
 */
using UnityEngine;

public class Goal : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private AudioClip goalMusic;

    [SerializeField]
    private GameObject[] objectsToActivate;

    [SerializeField]
    private AudioClip cheerSound;

    [SerializeField]
    private AudioClip fireworkSound;

    private bool triggered = false;

    private Animator animator;

    [SerializeField]
    public Vector3 cameraOffset = Vector3.zero;

    private CameraController cameraSelector;
    private GameObject confettiFX;

    #endregion

    private void Start()
    {
        animator = GetComponent<Animator>();
        cameraSelector = CameraController.instance;
        // GameObject.Find only finds active objects, so ConfettiFX must be active in the scene
        // when Start runs.
        confettiFX = GameObject.Find("ConfettiFX");
        confettiFX.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Needs non-negative game time, a Ball-tagged collider and a level not in GAMEOVER.
        if (LevelInformation.instance.GetCurrentGametime() >= 0 && collider.CompareTag("Ball") && LevelController.CurrentState != LevelState.GAMEOVER)
        {
            TriggerGoal(collider);
        }
    }

    public void TriggerGoal(Collider2D collider)
    {
        if (triggered)
            return;
        triggered = true;

        // The one-second delay, together with the tenfold drag, lets the ball visibly slow down
        // before it disappears.
        Invoke("KillBall", 1f);

        collider.rigidbody2D.drag *= 10;

        SoccerUtilities.PlayVibration(76);

        Audio.PlaySound(cheerSound, 0.35f, true, 0, false);
        Audio.PlaySound(fireworkSound, 1, true, 0, false);
        Audio.PlaySound(goalMusic, 0.5f, true, 0, false);

        // A ball faster than 7 counts as a crazy shot, which enables every extra object and the
        // wobble.
        bool _crazyShot = collider.rigidbody2D.velocity.magnitude > 7 ? true : false;

        // The first two entries are always shown; the rest only on a crazy shot. With four entries
        // and a slow shot, only 0 and 1 appear.
        for (int i = 0; i < objectsToActivate.Length; i++)
        {
            if (i <= 1 || _crazyShot)
                objectsToActivate[i].SetActive(true);
        }

        confettiFX.SetActive(true);

        if (_crazyShot)
        {
            animator.SetTrigger("Wobble");
        }
        
        if (LevelController.instance.keeper != null)
        {
            // The keeper is killed with a fixed down-left burst at its own position.
            LevelController.instance.keeper.Die(new Vector3(-5f, -5f, 0), LevelController.instance.keeper.transform.position);
        }

        
        cameraSelector.SwitchCameraType(CameraController.CameraType.GOAL);
        Camera.main.GetComponent<GoalCamera>().StartGoalCamera();

        IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.OUTRO);

        LetterBox.Instance.MoveIn();

        LevelController.SetState(LevelState.GOAL);
    }

    private void KillBall()
    {
        LevelController.instance.ball.BallFX();
        LevelController.instance.ball.gameObject.SetActive(false);
    }

}
