/*
 * Follows the object tagged Ball along x while the ball is above the level's top border, and fades
 * this sprite in. When the ball is at or below that border, the sprite fades out instead. Each
 * frame UpdateAlpha moves the alpha toward its current target by a fixed amount.
 */
using UnityEngine;

public class BallIndicator : MonoBehaviour
{
    private Transform target;
    private Vector3 tempPosition;
    private SpriteRenderer spriteRenderer;
    private float targetAlpha=0;
    private Color tempColor = Color.white;
    private void Start()
    {
        target = GameObject.FindWithTag("Ball").transform;
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        UpdateAlpha();
        // While the sprite is hidden its position is not updated, so it fades out where it last
        // tracked the ball.
        if (target.position.y < LevelController.instance.TopLevelBorder.transform.position.y)
        {
			targetAlpha = 0;
			return;
        }
		else targetAlpha=1;
		
        tempPosition = transform.position;
        tempPosition.x = target.position.x;
        transform.position = tempPosition;
    }

    private void UpdateAlpha()
    {
            // Dividing by timeScale cancels the time scaling in deltaTime. At 60 fps each step is
            // about 0.1 alpha, so a full fade takes roughly 1/6 second of real time at any
            // timeScale.
            float delta = Time.deltaTime * (1 / Time.timeScale) * 6f;//fadeSpeed
            if (tempColor.a > targetAlpha)
            {
                tempColor.a -= delta;
                if (tempColor.a < targetAlpha)
                {
                    tempColor.a = targetAlpha;
                }
            }
            else if (tempColor.a < targetAlpha)
            {
                tempColor.a += delta;
                if (tempColor.a > targetAlpha)
                {
                    tempColor.a = targetAlpha;
                }
            }
            spriteRenderer.color = tempColor;
        
    }
}
