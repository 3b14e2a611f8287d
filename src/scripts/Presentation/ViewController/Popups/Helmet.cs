/*
 * Serializable helmet data: a sprite plus the centre and radius of its collider.
 */
using UnityEngine;

[System.Serializable]
public class Helmet
{
    public Sprite sprite;
    public Vector2 colliderCenter;
    public float colliderRadius;
}
