/*
 * Empty abstract MonoBehaviour base type for camera behaviour components, declaring no members.
 */
using UnityEngine;

public abstract class ICameraBehaviour : MonoBehaviour 
{

}
