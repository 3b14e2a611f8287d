/*
 * Puts the attached particle system's renderer into a named sorting layer and order once, at
 * start.
 */
using UnityEngine;

public class ParticleSortLayer : MonoBehaviour
{
    public int order;
    public string sortingLayer = "Particles";
    // Use this for initialization
    void Start()
    {
        particleSystem.renderer.sortingLayerName = sortingLayer;
        particleSystem.renderer.sortingOrder = order;
    }
}
