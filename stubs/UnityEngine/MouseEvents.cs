// Stand-in of the Unity 4 engine (UnityEngine): not a Unity API. The pointer messages that Unity sends to the
// scripts each frame before Update, as its SendMouseEvents does for 2D colliders. Written for src/, not Unity's code.
// For each enabled camera, highest depth first, with the mouse (or first touch) in its pixel rect: the screen point
// becomes a ray, and the nearest 2D collider that it meets (GetRayIntersection, within the camera's clip range) on
// a layer the camera renders, the IgnoreRaycast layer excepted, is under the pointer; the first camera that finds
// one wins. The object is the collider's rigidbody's object when it has one, else the collider's, as in Unity.
// Button 0 pressed over it: OnMouseDown; held: OnMouseDrag every frame to the object pressed, wherever the pointer
// is; released: OnMouseUpAsButton when it is over the same object, then OnMouseUp. The messages go through
// SendMessage (every script of the object, without requiring a receiver).
namespace UnityEngine
{
    internal static partial class Engine
    {
        static partial void SendMouseEvents()
        {
            MouseEvents.Send();
        }
    }

    internal static class MouseEvents
    {
        private static GameObject pressed;
        private static bool havePressed;

        internal static GameObject ObjectUnderPointer(Vector3 mouse)
        {
            foreach (Camera camera in Camera.Rendering())
            {
                Rect r = camera.pixelRect;
                if (mouse.x < r.x || mouse.x >= r.x + r.width || mouse.y < r.y || mouse.y >= r.y + r.height)
                {
                    continue;
                }
                Ray ray = camera.ScreenPointToRay(mouse);
                float z = ray.direction.z;
                float distance = z != 0f ? System.Math.Abs((camera.farClipPlane - camera.nearClipPlane) / z) : float.PositiveInfinity;
                RaycastHit2D hit = Physics2D.GetRayIntersection(ray, distance, camera.cullingMask & ~Physics2D.IgnoreRaycastLayer);
                if (hit)
                {
                    Rigidbody2D body = hit.collider.attachedRigidbody;
                    return (object)body != null ? body.gameObject : hit.collider.gameObject;
                }
            }
            return null;
        }

        internal static void Send()
        {
            bool down = Input.GetMouseButtonDown(0);
            bool held = Input.GetMouseButton(0);
            if (down)
            {
                GameObject target = ObjectUnderPointer(Input.mousePosition);
                if ((object)target != null)
                {
                    pressed = target;
                    havePressed = true;
                    Deliver(target, "OnMouseDown");
                }
            }
            else if (!held)
            {
                if (havePressed)
                {
                    GameObject target = pressed;
                    pressed = null;
                    havePressed = false;
                    if ((object)ObjectUnderPointer(Input.mousePosition) == (object)target)
                    {
                        Deliver(target, "OnMouseUpAsButton");
                    }
                    Deliver(target, "OnMouseUp");
                }
            }
            else if (havePressed)
            {
                Deliver(pressed, "OnMouseDrag");
            }
        }

        private static void Deliver(GameObject target, string message)
        {
            if (target != null && target.activeInHierarchy)
            {
                target.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
