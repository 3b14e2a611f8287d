// Stand-in of InControl's InputControl and TwoAxisInputControl (Gallant Games), written from the calls in src/;
// not InControl's code. A control holds the value read at the last InputManager.Update() and the state before it.
using UnityEngine;

namespace InControl
{
    public class InputControl
    {
        private float value;
        private bool lastPressed;

        internal InputControl()
        {
        }

        public float Value
        {
            get { return value; }
        }

        public bool IsPressed
        {
            get { return value != 0f; }
        }

        // Compared with the state at the previous InputManager.Update().
        public bool WasPressed
        {
            get { return IsPressed && !lastPressed; }
        }

        public bool WasReleased
        {
            get { return !IsPressed && lastPressed; }
        }

        internal void Update(float newValue)
        {
            lastPressed = IsPressed;
            value = newValue;
        }

        public static implicit operator bool(InputControl control)
        {
            return control.IsPressed;
        }

        public static implicit operator float(InputControl control)
        {
            return control.Value;
        }
    }

    public class TwoAxisInputControl
    {
        internal TwoAxisInputControl()
        {
        }

        public Vector2 Vector { get; private set; }

        internal void Update(Vector2 vector)
        {
            Vector = vector;
        }
    }
}
