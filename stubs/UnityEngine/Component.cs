// Stand-in of the Unity 4 engine (UnityEngine): Component and Behaviour, the parts of a GameObject.
// Written from the calls in src/, not Unity's code.
using System;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject ownerObject;
        internal bool awoken;
        internal bool started;
        // Destroyed before its Start, e.g. in Awake while its scene loads: Unity carries that out before the next frame.
        internal bool destroyedBeforeStart;

        public GameObject gameObject
        {
            // Still returns the owner after the component is destroyed, where Unity throws a
            // MissingReferenceException.
            get { return ownerObject; }
            internal set { ownerObject = value; }
        }

        public Transform transform
        {
            get { return (object)ownerObject == null ? null : ownerObject.transform; }
        }

        public override string name
        {
            get { return (object)ownerObject == null ? base.name : ownerObject.name; }
            set
            {
                if ((object)ownerObject == null)
                {
                    base.name = value;
                }
                else
                {
                    ownerObject.name = value;
                }
            }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return gameObject.GetComponentsInChildren(type, includeInactive);
        }

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        // True between the OnEnable and the OnDisable that the engine sent.
        internal bool isLive;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                Engine.UpdateBehaviour(this);
            }
        }
    }
}
