// Stand-in of NGUI's TweenScale (Tasharen Entertainment), written from the calls in src/; not NGUI's code.
// Tweens the transform's localScale from from to to.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from + (to - from) * factor;
    }
}
