// Stand-in of NGUI's TweenPosition (Tasharen Entertainment), written from the calls in src/; not NGUI's code.
// Tweens the transform's localPosition from from to to.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}
