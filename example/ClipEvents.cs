// Stands for the animation clips of an Animator, which the engine stand-in does not play. When a script sets one
// of the controller's triggers, it takes the trigger, as the controller's transition would, and sends that clip's
// animation events by name to the animated object at their times, and shows or hides the children that the clip
// switches on or off. The clips run in unscaled time: the menus animate while the game is paused. A disabled
// Animator plays nothing; enabled, it starts over in its entry state.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    public class ClipEvents : MonoBehaviour
    {
        // An event of the clip that the trigger starts, when the animator was in the state that the trigger after
        // started (null: any state); the trigger "Start" is the clip of the entry state.
        public class Event
        {
            public string trigger;
            public string after;
            public float time;
            public string method;
            public object arg;
            public string child;
            public bool shown;
        }

        public Event[] events = new Event[0];
        private readonly List<KeyValuePair<float, Event>> pending = new List<KeyValuePair<float, Event>>();
        private string state;
        private float clock;
        private bool playing;

        public static Event E(string trigger, string after, float time, string method, object arg = null)
        {
            return new Event { trigger = trigger, after = after, time = time, method = method, arg = arg };
        }

        // The child at the path under the animated object is switched on or off at the time.
        public static Event Shown(string trigger, string after, float time, string child, bool shown)
        {
            return new Event { trigger = trigger, after = after, time = time, child = child, shown = shown };
        }

        private void Update()
        {
            Animator animator = GetComponent<Animator>();
            if (animator.enabled != playing)
            {
                playing = animator.enabled;
                pending.Clear();
                state = "Start";
                if (playing)
                {
                    Play("Start", null);
                }
            }
            if (!playing)
            {
                return;
            }
            clock += Time.unscaledDeltaTime;
            foreach (Event e in events)
            {
                if (animator.GetBool(e.trigger))
                {
                    animator.ResetTrigger(e.trigger);
                    Play(e.trigger, state);
                    state = e.trigger;
                }
            }
            foreach (KeyValuePair<float, Event> due in pending.ToArray())
            {
                if (due.Key > clock || !pending.Remove(due))
                {
                    continue;
                }
                if (due.Value.child != null)
                {
                    transform.Find(due.Value.child).gameObject.SetActive(due.Value.shown);
                }
                else
                {
                    SendMessage(due.Value.method, due.Value.arg, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        private void Play(string trigger, string from)
        {
            foreach (Event e in events)
            {
                if (e.trigger == trigger && (e.after == null || e.after == from))
                {
                    pending.Add(new KeyValuePair<float, Event>(clock + e.time, e));
                }
            }
        }
    }
}
