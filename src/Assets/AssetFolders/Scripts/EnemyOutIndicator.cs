/*
 * Shows an off-screen marker for an enemy. Enable places this sprite near the screen edge on the
 * enemy's side and shows a child arrow. LateUpdate scales the arrow to the camera's field of view
 * and points it at the stored enemy position. The marker hides itself once the level reaches GOAL
 * or no enemies remain. Start hides everything, so nothing shows until Enable is called.
 */
using UnityEngine;

public class EnemyOutIndicator : MonoBehaviour
{
    [SerializeField]
    private Transform arrowTransform;

    private SpriteRenderer arrowSprite;
    private SpriteRenderer myRenderer;
    private Vector3 enemyPosition;
    private bool isEnabled;

    private void Start()
    {
        myRenderer = GetComponent<SpriteRenderer>();
        // The arrow sprite may be on arrowTransform itself or on any child of it.
        arrowSprite = arrowTransform.GetComponentInChildren<SpriteRenderer>();
        
        Disable();
    }

    public void Disable()
    {
        myRenderer.enabled = false;
        arrowSprite.enabled = false;
        isEnabled = false;
    }

    /// <summary>
    /// Stores a snapshot of the enemy position; later enemy movement does not redirect the arrow
    /// until Enable is called again.
    /// </summary>
    public void Enable(Vector3 _enemyPosition)
    {
        myRenderer.enabled = true;
        isEnabled = true;

        arrowSprite.enabled = true;
        enemyPosition = _enemyPosition;

        bool alignedVertically = false;

        // Picks the axis with the larger camera-to-enemy offset. An offset of (3, 5) puts the
        // marker top or bottom centre; (6, 2) puts it left or right centre.
        alignedVertically = (Mathf.Abs(enemyPosition.x - Camera.main.transform.position.x) < Mathf.Abs(enemyPosition.y - Camera.main.transform.position.y));

        if(!alignedVertically)
        {
            // ScreenInfo gives the visible area, so 0.9 and 0.1 place the marker 10% in from the
            // chosen edge, centred on the other axis.
            if (enemyPosition.x > Camera.main.transform.position.x)
                transform.position = new Vector3(ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.9f, ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.5f, transform.position.z);
            else
                transform.position = new Vector3(ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.1f, ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.5f, transform.position.z);
        }
        else
        {
            if (enemyPosition.y > Camera.main.transform.position.y)
                transform.position = new Vector3(ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.5f, ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.9f, transform.position.z);
            else
                transform.position = new Vector3(ScreenInfo.cameraLeft + ScreenInfo.GetScreenWidth() * 0.5f, ScreenInfo.cameraBottom + ScreenInfo.GetScreenHeight() * 0.1f, transform.position.z);
        }
    }

    private void LateUpdate()
    {
        if(isEnabled)
        {
            //Scaling the arrow to camera zoom
            float _toScale = Camera.main.fieldOfView / 65;
            arrowTransform.localScale = new Vector3(_toScale, _toScale, 1f);

            //Turns the arrow towards the angle of the enemy
            float _arrowAngle = GetAngleOfLineBetweenTwoVectors(arrowTransform.position, enemyPosition);
            arrowTransform.localEulerAngles = new Vector3(arrowTransform.localEulerAngles.x, arrowTransform.localEulerAngles.y, _arrowAngle);


            if (LevelController.CurrentState == LevelState.GOAL || LevelController.instance.enemies.Count <= 0)
            {
                Disable();
            }
        }
    }

    private float GetAngleOfLineBetweenTwoVectors(Vector2 p1, Vector2 p2)
    {
        float _xDist = p2.x - p1.x;
        float _yDist = p2.y - p1.y;
        return Mathf.Atan2(_yDist, _xDist) * Mathf.Rad2Deg;
    }
}
