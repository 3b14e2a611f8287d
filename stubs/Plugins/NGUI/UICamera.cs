// Stand-in of NGUI's UICamera (Tasharen Entertainment), written from the calls in src/; not NGUI's code.
// NGUI's event system as the game uses it. A UICamera sits on the camera that draws the UI; mainCamera is the
// camera of the enabled UICamera with the highest depth, and that one handles the pointer: the first touch, else
// the mouse with its left button. The object under the pointer is the nearest 2D collider that the ray through it
// meets, on a layer that the camera renders (IgnoreRaycast excepted), through each UICamera's camera in turn,
// highest depth first. NGUI's messages go to that object by SendMessage (without requiring a receiver):
//   OnPress(true) when the pointer goes down over it;
//   OnDrag(Vector2 delta) to the pressed object each frame the held pointer moves (delta in pixels);
//   OnPress(false) to it when the pointer goes up, then OnClick if the pointer is still over it and has not moved
//   more than NGUI's click threshold from where it went down (10 pixels for the mouse, 40 for a touch), and
//   OnDoubleClick after the OnClick when it is the second click on that object within 0.25 s (unscaled time).
// currentTouch.pos is the pointer's screen position of this frame, so it is right while the messages are sent.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    private const float MouseClickThreshold = 10f;
    private const float TouchClickThreshold = 40f;
    private const float DoubleClickTime = 0.25f;

    private static readonly List<UICamera> cameras = new List<UICamera>();
    private static readonly MouseOrTouch touch = new MouseOrTouch();
    private static bool held;
    private static bool heldByTouch;
    private static bool clickAllowed;
    private static Vector2 pressPos;
    private static Vector2 lastPos;
    private static GameObject pressed;
    private static GameObject lastClicked;
    private static float lastClickTime = float.NegativeInfinity;
    private static float clock;

    public static Camera mainCamera
    {
        get
        {
            List<UICamera> ordered = Ordered();
            return ordered.Count > 0 ? ordered[0].GetComponent<Camera>() : null;
        }
    }

    public static MouseOrTouch currentTouch
    {
        get { return touch; }
    }

    private void OnEnable()
    {
        cameras.Add(this);
    }

    private void OnDisable()
    {
        cameras.Remove(this);
    }

    // The UICameras whose camera is enabled, highest depth first.
    private static List<UICamera> Ordered()
    {
        List<UICamera> result = new List<UICamera>();
        foreach (UICamera ui in cameras)
        {
            Camera cam = ui.GetComponent<Camera>();
            if (cam != null && cam.enabled && ui.gameObject.activeInHierarchy)
            {
                result.Add(ui);
            }
        }
        result.Sort((a, b) => b.GetComponent<Camera>().depth.CompareTo(a.GetComponent<Camera>().depth));
        return result;
    }

    private static GameObject ObjectUnderPointer(List<UICamera> ordered, Vector2 pos)
    {
        foreach (UICamera ui in ordered)
        {
            Camera cam = ui.GetComponent<Camera>();
            Rect r = cam.pixelRect;
            if (pos.x < r.x || pos.x >= r.x + r.width || pos.y < r.y || pos.y >= r.y + r.height)
            {
                continue;
            }
            Ray ray = cam.ScreenPointToRay(pos);
            float z = ray.direction.z;
            float distance = z != 0f ? Mathf.Abs((cam.farClipPlane - cam.nearClipPlane) / z) : float.PositiveInfinity;
            RaycastHit2D hit = Physics2D.GetRayIntersection(ray, distance, cam.cullingMask & Physics2D.DefaultRaycastLayers);
            if (hit)
            {
                return hit.collider.gameObject;
            }
        }
        return null;
    }

    private static void Notify(GameObject target, string message, object arg)
    {
        if (target != null && target.activeInHierarchy)
        {
            target.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void Update()
    {
        List<UICamera> ordered = Ordered();
        if (ordered.Count == 0 || ordered[0] != this)
        {
            return;
        }
        clock += Time.unscaledDeltaTime;
        bool down;
        bool isTouch = Input.touchCount > 0;
        if (isTouch)
        {
            Touch t = Input.GetTouch(0);
            down = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
            touch.pos = t.position;
        }
        else
        {
            down = Input.GetMouseButton(0);
            touch.pos = Input.mousePosition;
        }
        Vector2 pos = touch.pos;

        if (!held)
        {
            if (down)
            {
                held = true;
                heldByTouch = isTouch;
                clickAllowed = true;
                pressPos = pos;
                lastPos = pos;
                pressed = ObjectUnderPointer(ordered, pos);
                Notify(pressed, "OnPress", true);
            }
            return;
        }
        if (pos != lastPos)
        {
            Vector2 delta = pos - lastPos;
            lastPos = pos;
            if ((pos - pressPos).magnitude > (heldByTouch ? TouchClickThreshold : MouseClickThreshold))
            {
                clickAllowed = false;
            }
            Notify(pressed, "OnDrag", delta);
        }
        if (down)
        {
            return;
        }
        held = false;
        GameObject target = pressed;
        pressed = null;
        Notify(target, "OnPress", false);
        if (target == null || !clickAllowed || ObjectUnderPointer(ordered, pos) != target)
        {
            return;
        }
        Notify(target, "OnClick", null);
        if (lastClicked == target && clock - lastClickTime < DoubleClickTime)
        {
            Notify(target, "OnDoubleClick", null);
        }
        lastClicked = target;
        lastClickTime = clock;
    }
}
