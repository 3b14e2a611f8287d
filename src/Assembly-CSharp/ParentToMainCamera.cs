/*
 * Component whose only method is an empty Start, so attaching it does nothing.
 */
using UnityEngine;

public class ParentToMainCamera : MonoBehaviour
{
    void Start()
    {
    }
}
