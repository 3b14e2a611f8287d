// Stand-in of NGUI's UIRect (Tasharen Entertainment), written from the calls in src/; not NGUI's code.
// The base of the UI widgets, here only as the holder of the left and right anchors. NGUI places a widget's edges
// at an offset (absolute, in pixels) from its anchor target; there is no layout in the stand-in, so the anchors
// are kept as set.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
}
