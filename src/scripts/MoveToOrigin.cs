/*
 * Slides the object in a straight line from the first position it holds off the origin to world
 * (0,0), and re-arms whenever it is disabled.
 */
using UnityEngine;

public class MoveToOrigin : MonoBehaviour
{

    [SerializeField]
    float speed = 0;

    Vector2 startPosition;

    float timer;

    bool init = false;

    void Init()
    {
        timer = 0;
        startPosition = (Vector2) transform.position;
        init = true;
    }

    void OnDisable()
    {
        init = false;
    }

	// Update is called once per frame
	void Update ()
	{
        if (!init)
        {
            if (transform.position != Vector3.zero)
                Init();
            return;
        }
        // The rate scales with the current distance on x. Lerp clamps timer at 1, where the object
        // rests at the origin with z set to 0.
        timer += Time.deltaTime * speed * Mathf.Abs(transform.position.x);

        transform.position = (Vector3) Vector2.Lerp(startPosition, Vector2.zero, timer);
    }
}
