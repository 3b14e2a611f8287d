/*
 * Holds one inspector flag, canBeClosed, which defaults to true, for a tutorial popup.
 */
using UnityEngine;

public class TutorialPopup : MonoBehaviour
{
    public bool canBeClosed = true;
}
