/*
 * Tracks whether this object's position is over a tile or the ground. CheckForTiles sets onTile,
 * and Update clears it once roughly 0.1 s pass without a new hit; onBorder reflects only the
 * latest check.
 */
using UnityEngine;

public class CollisionDetectionWithTile : MonoBehaviour {

    public bool onBorder;
    public bool onTile;
    public float withoutCollideTimeCounter = 0;

    [SerializeField]
    LayerMask groundLayers, tileLayers;

	// Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
    void Update()
    {
        if (onTile == true)
        {
            // The counter grows by 10 per second, so it passes 1 after just over 0.1 s.
            withoutCollideTimeCounter += 10 * Time.deltaTime;
        }
        if (withoutCollideTimeCounter > 1)
        {
            onTile = false;
        }
    }

    public void CheckForTiles()
    {
        if (Physics2D.OverlapPoint(transform.position, tileLayers))
        {
            onTile = true;
            withoutCollideTimeCounter = 0;
        }

        onBorder = Physics2D.OverlapPoint(transform.position, groundLayers);
    }
  
}
