// Stand-in of NGUI's UITweener (Tasharen Entertainment), written from the calls in src/; not NGUI's code.
// The base of the tweens. PlayForward runs the tween factor from 0 to 1, PlayReverse from 1 to 0, linearly over
// duration seconds after delay seconds; each frame the subclass's OnUpdate applies it. At its end the tween
// disables itself and executes its onFinished delegates once; they stay in the list for the next end until they
// are removed. Time is unscaled, as NGUI's tweens are by default: the menus tween while the game is paused
// (Time.timeScale 0.000001).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float factor;
    private bool forward = true;
    private bool started;
    private float delayLeft;
    private List<EventDelegate> finishing;

    protected abstract void OnUpdate(float factor, bool isFinished);

    protected virtual void Start()
    {
        Step(0f);
    }

    private void Update()
    {
        Step(Time.unscaledDeltaTime);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    // A tween that was not running waits for its delay again. Play applies the current value; the tween moves,
    // and ends, from its next Update on.
    private void Play(bool playForward)
    {
        forward = playForward;
        if (!enabled)
        {
            started = false;
            enabled = true;
        }
        OnUpdate(factor, false);
    }

    // Back to the start of the current direction, sampled at once; the delay applies again.
    public void ResetToBeginning()
    {
        started = false;
        factor = forward ? 0f : 1f;
        OnUpdate(factor, false);
    }

    public void AddOnFinished(EventDelegate.Callback callback)
    {
        Add(onFinished, new EventDelegate(callback));
    }

    public void RemoveOnFinished(EventDelegate del)
    {
        if (onFinished != null)
        {
            onFinished.Remove(del);
        }
        if (finishing != null)
        {
            finishing.Remove(del);
        }
    }

    private static void Add(List<EventDelegate> list, EventDelegate del)
    {
        if (!list.Contains(del))
        {
            list.Add(del);
        }
    }

    private void Step(float delta)
    {
        if (!started)
        {
            started = true;
            delayLeft = delay;
        }
        if (delayLeft > 0f)
        {
            delayLeft -= delta;
            if (delayLeft > 0f)
            {
                return;
            }
            delta = -delayLeft;
            delayLeft = 0f;
        }
        if (duration > 0f)
        {
            factor += (forward ? delta : -delta) / duration;
        }
        else
        {
            factor = forward ? 1f : 0f;
        }
        if (forward ? factor < 1f : factor > 0f)
        {
            OnUpdate(factor, false);
            return;
        }
        factor = forward ? 1f : 0f;
        OnUpdate(factor, true);
        enabled = false;
        if (finishing != null)
        {
            return;
        }
        // The delegates run from a copy: those they add go to the new list, those they remove leave both.
        finishing = onFinished ?? new List<EventDelegate>();
        onFinished = new List<EventDelegate>();
        EventDelegate.Execute(finishing);
        foreach (EventDelegate del in finishing)
        {
            if (del != null)
            {
                Add(onFinished, del);
            }
        }
        finishing = null;
    }
}
