/*
 * Applies the serialized sorting layer name and order to this object's renderer once, at Start.
 */
using UnityEngine;

public class RendererSortingLayer : MonoBehaviour
{
    [SerializeField]
    public string sortingLayerName;
    [SerializeField]
    public int orderInLayer;

    private void Start()
    {
        renderer.sortingLayerName = sortingLayerName;
        renderer.sortingOrder = orderInLayer;
    }
}
