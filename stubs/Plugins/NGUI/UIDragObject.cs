// Stand-in of NGUI's UIDragObject (Tasharen Entertainment), written from the calls in src/; not NGUI's code.
// Only the base class of HUDAnalogPad, which handles the press and drag messages itself.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
}
