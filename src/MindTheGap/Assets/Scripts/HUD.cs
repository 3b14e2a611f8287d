/*
 * Keeps the pause button at a fixed horizontal offset from this HUD object every frame. It also
 * removes one player-head icon each time the remaining player count is reported.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    [SerializeField]
    private float pauseButtonLeftOffset;

    [SerializeField]
    private Transform pauseButton;

    [SerializeField]
    private GameObject[] playerHead;

    private int playersLeft = 3;

    private void Start()
    {
    }

    public void moveHUDPlayers(int remainingPlayers)
    {
        playersLeft = remainingPlayers;
        // The index is 2 minus the remaining count, so 2 removes index 0, 1 removes index 1, and 0
        // removes index 2.
        Destroy(playerHead[2 - playersLeft].gameObject);
    }



    /// <summary>
    /// Returns the world point of a viewport position as a Vector3(x, y, 0)
    /// </summary>
    public Vector3 ViewportToWorldPoint2D(Vector2 viewportPosition)
    {
        Vector3 position = Camera.main.ViewportToWorldPoint(viewportPosition);
        // z is zeroed so that the point lies on the 2D plane whatever the camera's depth.
        position.z = 0f;
        return position;
    }

    private void Update()
    {
       
        pauseButton.transform.position = new Vector2(transform.position.x + pauseButtonLeftOffset, transform.position.y);
    }
}
