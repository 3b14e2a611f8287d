/*
 * Adds the serialized value to the sorting order of every SpriteRenderer on this object and its
 * children, once, at Start.
 */
using UnityEngine;

public class AddValueToRendererSortingLayer : MonoBehaviour
{
    [SerializeField]
    private int value=0;
    private void Start()
    {
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingOrder += value;
        }   
    }
}
