// Stand-in of InControl's InputManager (Gallant Games), written from the calls in src/; not InControl's code.
// The active device is a gamepad while Input.GetJoystickNames() names one (the first non-empty name), else
// InputDevice.Null. Update() samples it once a frame; WasPressed/WasReleased compare with the previous Update().
using UnityEngine;

namespace InControl
{
    public static class InputManager
    {
        private static InputDevice activeDevice = InputDevice.Null;

        public static InputDevice ActiveDevice
        {
            get { return activeDevice; }
        }

        public static void Setup()
        {
            activeDevice = InputDevice.Null;
            AttachDevice();
        }

        public static void Update()
        {
            AttachDevice();
            activeDevice.Update();
        }

        private static void AttachDevice()
        {
            string joystick = null;
            foreach (string name in Input.GetJoystickNames())
            {
                if (!string.IsNullOrEmpty(name))
                {
                    joystick = name;
                    break;
                }
            }
            if (joystick == null)
            {
                activeDevice = InputDevice.Null;
            }
            else if (activeDevice == InputDevice.Null || activeDevice.Name != joystick)
            {
                activeDevice = new InputDevice(joystick, true);
            }
        }
    }
}
