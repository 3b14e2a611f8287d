/*
 * Shop button for one ball type that sits under a BallSelection. The first tap selects it, and a
 * tap on the already selected button asks the selection to choose the ball. Awake decides whether
 * a price or a localized free label is shown.
 */
using System;
using UnityEngine;

public class BallShopButton : ButtonBase
{
	[SerializeField]
	private Sprite selectedBallShopButtonSprite;

	[SerializeField]
	private Sprite normalBallShopButtonSprite;

	[SerializeField]
	public BallType myBallType;

	[SerializeField]
	public int ballPrice;

	[SerializeField]
	private CCText priceText;

	[SerializeField]
	private GameObject coinIndicatorObject;

	private BallSelection selection;

	protected override void OnButtonAwake()
	{
		this.selection = base.transform.parent.GetComponent<BallSelection>();
		// A price shows only when it is nonzero and GameController reports the type as already
		// used. Otherwise the free label shows and ballPrice becomes 0, so later reads treat the
		// ball as free.
		if (this.ballPrice != 0 && GameController.WasBallAlreadyUsed((int)this.myBallType))
		{
			this.priceText.Text = this.ballPrice.ToString();
		}
		else
		{
			this.priceText.Text = TBLocalization.Instance.Get("T_FREE", this.priceText, false);
			this.priceText.transform.localPosition = new Vector3(0f, this.priceText.transform.localPosition.y, this.priceText.transform.localPosition.z);
			if (this.coinIndicatorObject != null)
			{
				this.coinIndicatorObject.SetActive(false);
			}
			this.ballPrice = 0;
		}
		if (this.ballPrice != 0)
		{
			// Priced buttons lose the locale adjuster on their PriceText child; free ones keep it.
			UnityEngine.Object.Destroy(base.transform.FindChild("PriceText").GetComponent<TBLocaleAdjust>());
		}
	}

	protected override void OnButtonUp()
	{
		// Checked before SetSelection, so a second tap on the same button confirms it instead of
		// only reselecting.
		if (this.selection.currentSelectedButton == this)
		{
			this.selection.SelectBall();
		}
		this.selection.SetSelection(this);
	}

	public void SetBallSelect(bool select)
	{
		if (select)
		{
			this.myRenderer.sprite = this.selectedBallShopButtonSprite;
		}
		else
		{
			this.myRenderer.sprite = this.normalBallShopButtonSprite;
		}
	}

	public override void OnButtonGamepadOrKeyboardSelect()
	{
		// Gamepad or keyboard focus only selects and never confirms.
		if (this.selection.currentSelectedButton != this)
		{
			this.selection.SetSelection(this);
		}
	}
}
