/*
 * Runs an on-screen pad knob. A press records the pad's screen center, each drag sets a target
 * clamped to radius, and Update moves the knob to that target; a release snaps it back. GetAxisX
 * and GetAxisY divide the knob offset by radius, so each axis stays within -1..1. With isScrollPad
 * set, the pad only blocks, resets and zooms the camera. Otherwise a press starts a drag on the
 * current player, and a release in DRAG state shoots. Pressing blocks camera scrolling, and
 * LateUpdate unblocks it on mouse-up.
 */
using UnityEngine;

public class HUDAnalogPad : UIDragObject
{
    [SerializeField]
    private bool isScrollPad=false;
    
    private Vector3 centerScreenPos;
    private Vector3 touchPos;
    private Vector3 targetPos;
    private Vector3 offset;
    private bool activated;
    
    private NormalCamera cameraScript;
    
    private UI2DSprite buttonSprite, baseSprite;

    [SerializeField]
    private bool disableScrolling;
    [SerializeField]
    private Sprite[] buttonSprites;
    [SerializeField]
    private float radius = 60;

    public bool isPressed=false;
    private BallBase ball;


    /// <summary>
    /// An x of -1 marks this as unset. When it is set, the next press uses it as the touch offset
    /// from the pad center instead of the real touch, and then clears it.
    /// </summary>
    public static Vector3 debugPos = new Vector3(-1, -1, -1);
    private void Start()
    {
        if (Application.isPlaying)
        {
            ball = LevelController.instance.ball;
            // The parent's position is converted to screen space with z dropped, so it can be
            // subtracted from touch positions, which are 2D screen coordinates.
            centerScreenPos = UICamera.mainCamera.WorldToScreenPoint(transform.parent.transform.position);
            centerScreenPos.z = 0;
            cameraScript = Camera.main.GetComponent<NormalCamera>();
            if (buttonSprite == null)
            {
                buttonSprite = GetComponent<UI2DSprite>();
            }
            baseSprite = transform.parent.FindChild("HUDPadBase").GetComponent<UI2DSprite>();
            
            // Both sprites rest at 60% opacity and become fully opaque while pressed.
            buttonSprite.color = new Color(1, 1, 1, 0.6f);
            baseSprite.color = new Color(1, 1, 1, 0.6f);
        }
    }

    public void SetBallSprite(BallType newBallType)
    {
        if (buttonSprite == null)
        {
            buttonSprite = GetComponent<UI2DSprite>();
        }

        // Only a pad whose parent is named HUDAnalogPad changes its knob sprite. DEFAULT uses
        // index 0, TIME index 3 and DECEPTION index 4; other ball types leave the sprite as it is.
        if (gameObject.transform.parent.name == "HUDAnalogPad")
        {
            if (newBallType == BallType.DEFAULT)
            {
                SetButtonSprite(0);
            }
            else if (newBallType == BallType.TIME)
            {
                SetButtonSprite(3);
            }
            else if (newBallType == BallType.DECEPTION)
            {
                SetButtonSprite(4);
            }
        }
    }

    private void Update()
    {
        if (activated)
        {
            // The offset saved in OnPress is zeroed here, so the knob is drawn exactly at
            // targetPos.
            offset = Vector3.zero;
            transform.localPosition = (targetPos - offset);
        }
    }

    private void LateUpdate()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // Scrolling is unblocked only when the camera reports that an analog pad caused the
            // block.
            if (cameraScript.blockedByAnalogPad)
            {
                cameraScript.BlockScrolling(false);
            }
        }

        if (InputController.instance != null)
        {
            if (InputController.instance.TouchUp(0))
            {
                isPressed=false;
            }
        }
    }
    private void OnDrag(Vector2 delta)
    {
        touchPos = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);
        // With radius 60, a touch 120 px right of center gives targetPos (60,0,0), which makes
        // GetAxisX return 1.
        targetPos = Vector3.ClampMagnitude(touchPos - centerScreenPos, radius);
    }

    public void OnDoubleClick()
    {
        if(isScrollPad)
        {
            CameraController.instance.RequestZoom();
        }
    }

    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            cameraScript.BlockScrolling(true);
            // The center is recomputed on each press so that it still matches if the parent has
            // moved since Start.
            centerScreenPos = UICamera.mainCamera.WorldToScreenPoint(transform.parent.transform.position);
            centerScreenPos.z = 0;
            if (debugPos.x == -1)
            {
                
                Vector3 clickPosition = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);

                offset = clickPosition - centerScreenPos;
                targetPos = Vector3.ClampMagnitude(clickPosition - centerScreenPos, radius);
            }
            else
            {
                Vector3 clickPosition = debugPos + centerScreenPos;
                offset = clickPosition - centerScreenPos;
                targetPos = Vector3.ClampMagnitude(clickPosition - centerScreenPos, radius);
                debugPos = new Vector3(-1, -1, -1);
            }
            buttonSprite.color = new Color(1, 1, 1, 1f);
            baseSprite.color = new Color(1, 1, 1, 1f);
            // In BALLMOVING the ball in flight is reset before the current player is dragged
            // again; in AIMING or IDLE the drag starts right away.
            if(!isScrollPad && LevelController.CurrentState==LevelState.BALLMOVING)
            {
                LevelController.instance.ball.BallFX();
                LevelController.instance.ResetBall();
                LevelController.instance.DragOnPlayer(LevelController.instance.GetCurrentPlayer());
            }
            else if (!isScrollPad && LevelController.CurrentState == LevelState.AIMING)
            {
                LevelController.instance.DragOnPlayer(LevelController.instance.GetCurrentPlayer());
            }
            else if (!isScrollPad && LevelController.CurrentState == LevelState.IDLE)
            {
                LevelController.instance.DragOnPlayer(LevelController.instance.GetCurrentPlayer());
            }
        }
        else//if released
        {
            transform.localPosition = Vector3.zero;
            targetPos = Vector3.zero;
            buttonSprite.color = new Color(1, 1, 1, 0.6f);
            baseSprite.color = new Color(1, 1, 1, 0.6f);
            if (!isScrollPad && LevelController.instance.CompareCurrentState(LevelState.DRAG))
            {
                LevelController.instance.ShootByAnalogPad();
            }
        }
        // These flags are set on release as well as on press. isPressed is cleared again in
        // LateUpdate on touch-up, or in OnClick.
        activated = true;
       
        isPressed=true;
    }

    public void ResetPad()
    {
        transform.localPosition = Vector3.zero;
        targetPos = Vector3.zero;
        
    }

    public void OnClick()
    {
        if (isScrollPad)
        {
            cameraScript.ResetScrolling();
        }
        isPressed=false;
    }

    public float GetAxisX()
    {
        // A knob at local (30, -60) with radius 60 gives X 0.5 and Y -1.
        return transform.localPosition.x / radius;
    }

    public float GetAxisY()
    {
        return transform.localPosition.y / radius;
    }

    public void SetButtonSprite(int spriteIndex)
    {
        buttonSprite.sprite2D = buttonSprites[spriteIndex];
    }
}
