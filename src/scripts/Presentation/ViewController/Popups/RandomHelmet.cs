/*
 * Component that holds a serialized array of helmets set in the inspector.
 */
using UnityEngine;

public class RandomHelmet : MonoBehaviour
{
    [SerializeField]
    private Helmet[] helmets;
}
