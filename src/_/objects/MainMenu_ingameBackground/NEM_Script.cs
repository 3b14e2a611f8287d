/*
 * Popup type with no members of its own; all of its behavior comes from PopupBase2.
 */
using UnityEngine;

public class NEM_Script : PopupBase2 {
}
