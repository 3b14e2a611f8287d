/*
 * Base for sprite buttons used by mouse, gamepad or keyboard. Enter calls go through the same
 * press and click path as the mouse. Selecting a button swaps its icon and background sprites and
 * starts a scale wobble. Each Update either wobbles a selected button or eases its uniform scale
 * toward targetScale; a press shrinks that target and a release restores it. Subclasses hook in
 * through the empty virtual OnButton* methods. The static buttonsAllowed flag gates presses and
 * clicks for every button at once, and setEnabled gates one button.
 */
using UnityEngine;

public abstract class ButtonBase : MonoBehaviour, ISelectableButton
{
	private const float PRESSED_SCALE_FACTOR = 0.9f;

	public static bool buttonsAllowed = true;

	[SerializeField]
	public GameObject onUp;

	[SerializeField]
	public GameObject onDown;

	[SerializeField]
	public GameObject onLeft;

	[SerializeField]
	public GameObject onRight;

	[SerializeField]
	private SpriteRenderer iconRenderer;

	[SerializeField]
	protected Sprite selectedIcon;

	[SerializeField]
	protected Sprite unselectedIcon;

	[SerializeField]
	protected Sprite selectedBackground;

	[SerializeField]
	protected Sprite normalBackground;

	[SerializeField]
	protected AudioClip clickSound;

	protected bool playSound = true;

	protected bool buttonIsEnabled = true;

	protected SpriteRenderer myRenderer;

	protected float timer;

	protected float targetScale;

	protected float maxScale;

	protected float scaleSpeed = 1f;

	protected float wobbleAmplitude = 0.1f;

	private bool selected;

	public delegate void Func();

	/// <summary>
	/// Setting the same value does nothing. A change resets the wobble timer and swaps the sprites
	/// before the subclass hook runs, so the hook sees the new sprites.
	/// </summary>
	public bool Selected
	{
		get
		{
			return this.selected;
		}
		set
		{
			if (this.selected == value)
			{
				return;
			}
			this.selected = value;
			this.timer = 0f;
			this.ShowSprites();
			if (value)
			{
				this.OnButtonSelect();
			}
			else
			{
				this.OnButtonDeselect();
			}
		}
	}

	public GameObject selectabelButton_nextSelRight
	{
		get
		{
			return this.onRight;
		}
	}

	public GameObject selectabelButton_nextSelLeft
	{
		get
		{
			return this.onLeft;
		}
	}

	public GameObject selectabelButton_nextSelUp
	{
		get
		{
			return this.onUp;
		}
	}

	public GameObject selectabelButton_nextSelDown
	{
		get
		{
			return this.onDown;
		}
	}

	public bool selectabelButton_Selected
	{
		get
		{
			return this.Selected;
		}
		set
		{
			this.Selected = value;
		}
	}

	public void SelectabelButton_OnButtonGamepadOrKeyboardDeselect()
	{
		this.OnButtonGamepadOrKeyboardDeselect();
	}

	public void SelectabelButton_OnButtonGamepadOrKeyboardSelect()
	{
		this.OnButtonGamepadOrKeyboardSelect();
	}

	public void SelectabelButton_OnEnterDown()
	{
		this.OnEnterDown();
	}

	public void SelectabelButton_OnEnterUp()
	{
		this.OnEnterUp();
	}

	private void Awake()
	{
		// Cached before OnButtonAwake so subclass hooks can use myRenderer. It stays null when the
		// object has no SpriteRenderer, and ShowSprites allows for that.
		this.myRenderer = base.GetComponent<SpriteRenderer>();
		this.OnButtonAwake();
	}

	private void Start()
	{
		// taken at Start: a ButtonHolder parents the button only after it has woken
		this.maxScale = base.transform.localScale.x;
		// Only the x scale is read, but Update and Wobble write the value back to all three axes.
		this.targetScale = this.maxScale;
		this.OnButtonStart();
	}

	private void Update()
	{
		if (this.selected)
		{
			this.Wobble();
		}
		else if (base.transform.localScale.x != this.targetScale)
		{
			// With maxScale 2, a press sets the target to 1.8, and the scale moves toward it by
			// scaleSpeed * SoccerUtilities.iDT each frame. A selected button skips this branch, so
			// pressing it does not shrink it.
			base.transform.localScale = Vector3.one * Mathf.MoveTowards(base.transform.localScale.x, this.targetScale, this.scaleSpeed * SoccerUtilities.iDT);
		}
		this.OnButtonUpdate();
	}

	protected void OnMouseDown()
	{
		if (ButtonBase.buttonsAllowed && this.buttonIsEnabled)
		{
			this.targetScale = this.maxScale * PRESSED_SCALE_FACTOR;
		}
	}

	private void OnMouseUp()
	{
		// The target is restored without checking buttonsAllowed, so a press made before buttons
		// were disabled still springs back.
		this.targetScale = this.maxScale;
	}

	protected void OnMouseUpAsButton()
	{
		if (ButtonBase.buttonsAllowed && this.buttonIsEnabled)
		{
			this.OnButtonUp();
			if (this.playSound)
			{
				Audio.PlaySound(this.clickSound);
			}
		}
	}

	public void OnEnterDown()
	{
		this.OnMouseDown();
	}

	public void OnEnterUp()
	{
		this.OnMouseUp();
		// An Enter release both restores the scale and fires the click, as a mouse release over
		// the button would.
		this.OnMouseUpAsButton();
	}

	public void setEnabled(bool state)
	{
		this.buttonIsEnabled = state;
	}

	public virtual void OnButtonGamepadOrKeyboardSelect()
	{
	}

	public void OnButtonGamepadOrKeyboardDeselect()
	{
		this.targetScale = this.maxScale;
	}

	protected virtual void OnButtonAwake()
	{
	}

	protected virtual void OnButtonStart()
	{
	}

	protected virtual void OnButtonUpdate()
	{
	}

	protected virtual void OnButtonUp()
	{
	}

	protected virtual void OnButtonSelect()
	{
	}

	protected virtual void OnButtonDeselect()
	{
	}

	protected virtual void Wobble()
	{
		this.timer += SoccerUtilities.iDT;
		// The scale stays between maxScale and maxScale + wobbleAmplitude. With the defaults it
		// adds 0 to 0.1, peaking every π/4 of timer (about 0.79).
		base.transform.localScale = Vector3.one * (this.maxScale + Mathf.Abs(Mathf.Sin(this.timer * 4f * this.scaleSpeed) * this.wobbleAmplitude));
	}

	protected void ChangeButtonIconSelected(Sprite icon)
	{
		this.selectedIcon = icon;
		this.ShowSprites();
	}

	protected void ChangeButtonIconUnselected(Sprite icon)
	{
		this.unselectedIcon = icon;
		this.ShowSprites();
	}

	private void ShowSprites()
	{
		Sprite icon = this.selected ? this.selectedIcon : this.unselectedIcon;
		// A null sprite leaves the current sprite in place instead of clearing it.
		if (this.iconRenderer != null && icon != null)
		{
			this.iconRenderer.sprite = icon;
		}
		Sprite background = this.selected ? this.selectedBackground : this.normalBackground;
		if (this.myRenderer != null && background != null)
		{
			this.myRenderer.sprite = background;
		}
	}

	protected void FadeOutAndCallMethod(Func del)
	{
		Fade.FadeOut(0.45f);
		// Invoke looks the method up by name on this component after 0.5 seconds. The delegate
		// must therefore name a parameterless method of this object, and the delegate's own target
		// is ignored.
		base.Invoke(del.Method.Name, 0.5f);
	}

	protected void DebugCheckForStuffNull()
	{
		if (this.clickSound == null)
		{
			Debug.LogWarning(base.name + ": clickSound is null");
		}
		if (this.myRenderer == null)
		{
			Debug.LogWarning(base.name + ": myRenderer is null");
		}
	}
}
