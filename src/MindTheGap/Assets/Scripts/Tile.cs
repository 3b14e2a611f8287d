using UnityEngine;

/// <summary>
/// A simple class for storing data on tiles
/// </summary>
[ExecuteInEditMode]
public class Tile : MonoBehaviour
{
    /// <summary>
    /// Stores a variation index and a sprite list set in the inspector. variations starts with two
    /// empty slots.
    /// </summary>
    [SerializeField]
    private int useVariation = 0;
    [SerializeField]
    private Sprite[] variations = new Sprite[2];
}
