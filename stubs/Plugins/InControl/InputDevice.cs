// Stand-in of InControl's InputDevice (Gallant Games), written from the calls in src/; not InControl's code.
// InputDevice.Null ("NullInputDevice") stands for "no gamepad": its controls are never pressed.
// A gamepad is read from the engine's Input, first joystick only (all axes -1..1, positive is right and up):
//   LeftStickX/Y   Input.GetAxis("Joystick Left Stick X"), ("Joystick Left Stick Y")
//   RightStickX/Y  Input.GetAxis("Joystick Right Stick X"), ("Joystick Right Stick Y")
//                  a stick has InControl's dead zones: a circular lower one of 0.2 and an upper one of 0.9
//   DPadLeft/Right Input.GetAxis("Joystick DPad X") below -0.5 / above 0.5 (value 1 when pressed, else 0)
//   DPadDown/Up    Input.GetAxis("Joystick DPad Y") below -0.5 / above 0.5
//   Action1..4     KeyCode.JoystickButton0..3 (A, B, X, Y; on a PlayStation pad cross, circle, square, triangle)
// The device's Name is the joystick's name as Input.GetJoystickNames() gives it.
using System;
using UnityEngine;

namespace InControl
{
    public class InputDevice
    {
        public static readonly InputDevice Null = new InputDevice("NullInputDevice", false);

        private const float LowerDeadZone = 0.2f;
        private const float UpperDeadZone = 0.9f;
        private const float DPadThreshold = 0.5f;

        private readonly bool readsInput;

        internal InputDevice(string name, bool readsInput)
        {
            Name = name;
            this.readsInput = readsInput;
            LeftStickX = new InputControl();
            LeftStickY = new InputControl();
            RightStickX = new InputControl();
            RightStickY = new InputControl();
            LeftStick = new TwoAxisInputControl();
            DPadUp = new InputControl();
            DPadDown = new InputControl();
            DPadLeft = new InputControl();
            DPadRight = new InputControl();
            Action1 = new InputControl();
            Action2 = new InputControl();
            Action3 = new InputControl();
            Action4 = new InputControl();
        }

        public string Name { get; private set; }

        public InputControl LeftStickX { get; private set; }
        public InputControl LeftStickY { get; private set; }
        public InputControl RightStickX { get; private set; }
        public InputControl RightStickY { get; private set; }
        public TwoAxisInputControl LeftStick { get; private set; }
        public InputControl DPadUp { get; private set; }
        public InputControl DPadDown { get; private set; }
        public InputControl DPadLeft { get; private set; }
        public InputControl DPadRight { get; private set; }
        public InputControl Action1 { get; private set; }
        public InputControl Action2 { get; private set; }
        public InputControl Action3 { get; private set; }
        public InputControl Action4 { get; private set; }

        internal void Update()
        {
            if (!readsInput)
            {
                return;
            }
            Vector2 left = Stick("Joystick Left Stick X", "Joystick Left Stick Y");
            Vector2 right = Stick("Joystick Right Stick X", "Joystick Right Stick Y");
            LeftStickX.Update(left.x);
            LeftStickY.Update(left.y);
            LeftStick.Update(left);
            RightStickX.Update(right.x);
            RightStickY.Update(right.y);
            float dpadX = Input.GetAxis("Joystick DPad X");
            float dpadY = Input.GetAxis("Joystick DPad Y");
            DPadUp.Update(dpadY > DPadThreshold ? 1f : 0f);
            DPadDown.Update(dpadY < -DPadThreshold ? 1f : 0f);
            DPadLeft.Update(dpadX < -DPadThreshold ? 1f : 0f);
            DPadRight.Update(dpadX > DPadThreshold ? 1f : 0f);
            Action1.Update(Input.GetKey(KeyCode.JoystickButton0) ? 1f : 0f);
            Action2.Update(Input.GetKey(KeyCode.JoystickButton1) ? 1f : 0f);
            Action3.Update(Input.GetKey(KeyCode.JoystickButton2) ? 1f : 0f);
            Action4.Update(Input.GetKey(KeyCode.JoystickButton3) ? 1f : 0f);
        }

        // Below the lower dead zone the stick is at rest; from there to the upper one its length goes from 0 to 1.
        private static Vector2 Stick(string xAxis, string yAxis)
        {
            float x = Input.GetAxis(xAxis);
            float y = Input.GetAxis(yAxis);
            float length = (float)Math.Sqrt(x * x + y * y);
            if (length <= LowerDeadZone)
            {
                return new Vector2(0f, 0f);
            }
            float scaled = Math.Min(1f, (length - LowerDeadZone) / (UpperDeadZone - LowerDeadZone));
            return new Vector2(x / length * scaled, y / length * scaled);
        }
    }
}
