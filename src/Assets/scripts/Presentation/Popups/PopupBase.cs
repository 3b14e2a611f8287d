/*
 * Base popup that scales a child "Panel" in and out with a tween and fades a child "Overlay"
 * sprite alongside it. Start finds both children, hides them and calls the PopupStart hook, and
 * Update forwards to PopupUpdate. Show activates both and plays the tweens forward, pausing HUD,
 * level and time when an in-game menu is present. Hide plays them in reverse, and
 * OnHideTweenFinished, attached to the scale tween, deactivates everything and restores HUD, level
 * state and time before calling OnPopupHideFinished for subclasses.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour
{
    private TweenScale tweenScale;
    private TweenAlphaSprite overlayTween;
    protected GameObject panel;
    /// <summary>
    /// True from Show until the hide tween finishes; Show does nothing while it is set, and Hide
    /// does nothing while it is clear.
    /// </summary>
    protected bool show;
    /// <summary>
    /// When false, the panel stays active after Start, though show is still false.
    /// </summary>
    public bool deactivatePanelOnStart = true;

    protected virtual void OnPopupHideFinished()
    {
    }

    public bool GetShow()
    {
        return show;
    }

    void Start()
    {
        panel = transform.FindChild("Panel").gameObject;
        tweenScale = panel.GetComponent<TweenScale>();
        overlayTween = transform.FindChild("Overlay").GetComponent<TweenAlphaSprite>();
        show = false;
        if (deactivatePanelOnStart)
        {
            panel.SetActive(false);
        }
        overlayTween.gameObject.SetActive(false);
        PopupStart();
    }

    void Update()
    {
        PopupUpdate();
    }

    public virtual void Hide()
    {
        if (show)
        {
            if (GameController.currentGameState == GameState.INGAME)
            {
                Cursor.Instance.Show = false;
            }
            // The finish callback is added for each playback and removes itself when called, so it
            // fires only for this hide.
            tweenScale.AddOnFinished(OnHideTweenFinished);
            tweenScale.PlayReverse();
            overlayTween.PlayReverse();
            
        }
    }

    public virtual void Show()
    {
        if (!show)
        {
            Cursor.Instance.Show = true;
            show = true;
            panel.SetActive(true);
            overlayTween.gameObject.SetActive(true);
            tweenScale.AddOnFinished(OnShowTweenFinished);
            tweenScale.PlayForward();
            overlayTween.PlayForward();
            
            // Pauses only when an in-game menu controller exists and is not already in PAUSE, so a
            // popup opened over the pause menu does not stop the game a second time.
            if (IngameMenuController.instance != null && IngameMenuController.currentIngameMenuState != IngameMenuController.IngameMenuState.PAUSE)
            {
                SoccerUtilities.SetIngameHUDVisibility(false);
                LevelController.SetState(LevelState.PAUSE);
                SoccerUtilities.StopTime();
            }
        }
    }

    /// <summary>
    /// Same as Show, except it leaves the cursor, HUD and level state untouched and only stops
    /// time.
    /// </summary>
    public virtual void ShowWithoutCheck()
    {
        if (!show)
        {
            show = true;
            panel.SetActive(true);
            overlayTween.gameObject.SetActive(true);
            tweenScale.AddOnFinished(OnShowTweenFinished);
            tweenScale.PlayForward();
            overlayTween.PlayForward();
            SoccerUtilities.StopTime();
        }
    }
    
    protected virtual void PopupStart()
    {
    }

    protected virtual void PopupUpdate()
    {
    }

    public void OnShowTweenFinished()
    {
        tweenScale.RemoveOnFinished(new EventDelegate(OnShowTweenFinished));
    }

    public void OnHideTweenFinished()
    {
        tweenScale.RemoveOnFinished(new EventDelegate(OnHideTweenFinished));
        show = false;
        panel.SetActive(false);
        overlayTween.gameObject.SetActive(false);
        SoccerUtilities.SetIngameHUDVisibility(true);
        // The level state and analog pad are restored only in a scene that has a LevelController;
        // time is resumed either way.
        if (LevelController.instance != null)
        {
            LevelController.SetLastState();
            LevelController.instance.HUDAnalogPadInst.ResetPad();
        }
        SoccerUtilities.ResumeTime();
        OnPopupHideFinished();
    }
}
