// Stands for the animation clips of an Animator, which the engine stand-in does not play. When a script sets one
// of the controller's triggers, it takes the trigger, as the controller's transition would, and sends that clip's
// animation events by name to the animated object at their times. The clips run in unscaled time: the menus
// animate while the game is paused.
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
        }

        public Event[] events = new Event[0];
        private readonly List<KeyValuePair<float, Event>> pending = new List<KeyValuePair<float, Event>>();
        private string state = "Start";
        private float clock;

        public static Event E(string trigger, string after, float time, string method, object arg = null)
        {
            return new Event { trigger = trigger, after = after, time = time, method = method, arg = arg };
        }

        private void Start()
        {
            Play("Start", null);
        }

        private void Update()
        {
            clock += Time.unscaledDeltaTime;
            Animator animator = GetComponent<Animator>();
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
                if (due.Key <= clock && pending.Remove(due))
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
