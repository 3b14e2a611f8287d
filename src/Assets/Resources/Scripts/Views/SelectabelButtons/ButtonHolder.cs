/*
 * Wraps a button prefab for gamepad and keyboard navigation. At awake it instantiates the prefab
 * as a child and strips the clone suffix from its name. It can copy its own layer to the whole new
 * hierarchy and shift the sorting layers there too. The ISelectableButton members return the
 * neighbours set in the inspector and forward selection and enter events to the held ButtonBase.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ButtonHolder : MonoBehaviour, ISelectableButton
{
	[SerializeField]
	public GameObject onUp;

	[SerializeField]
	public GameObject onDown;

	[SerializeField]
	public GameObject onLeft;

	[SerializeField]
	public GameObject onRight;

	[SerializeField]
	private GameObject buttonPrefab;

	[SerializeField]
	private int baseValueSortingOrder;

	[SerializeField]
	private string targetLayerName;

	[SerializeField]
	private bool changeButtonLayersToMyLayer = true;

	[SerializeField]
	private bool changeButtonSortingLayers = true;

	private ButtonBase holdingButton;

	private bool inited;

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
			// holdingButton stays null when no prefab is assigned, so this property and the
			// forwarding methods below need buttonPrefab set.
			return this.holdingButton.Selected;
		}
		set
		{
			this.holdingButton.Selected = value;
		}
	}

	private void Awake()
	{
		this.Init();
	}

	/// <summary>
	/// Public and guarded, so callers can force creation before Awake without creating a second
	/// button.
	/// </summary>
	public void Init()
	{
		if (!this.inited)
		{
			this.inited = true;
			this.InstantiateTheButton();
		}
	}

	private void InstantiateTheButton()
	{
		if (this.buttonPrefab != null)
		{
			GameObject buttonObject = UnityEngine.Object.Instantiate(this.buttonPrefab, base.transform.position, base.transform.localRotation) as GameObject;
			this.holdingButton = buttonObject.GetComponent<ButtonBase>();
			buttonObject.transform.parent = base.transform;
			StringBuilder stringBuilder = new StringBuilder(buttonObject.name);
			// Instantiate names copies "<name>(Clone)". Removing the last 7 characters, the length
			// of "(Clone)", restores the prefab name: "PlayButton(Clone)" becomes "PlayButton".
			stringBuilder.Remove(buttonObject.name.Length - 7, 7);
			buttonObject.name = stringBuilder.ToString();
			if (this.changeButtonLayersToMyLayer)
			{
				this.ChangeLayersRecursively(buttonObject.transform, base.gameObject.layer);
			}
			if (this.changeButtonSortingLayers)
			{
				this.ChangeSortingLayersRecursively(buttonObject.transform, this.targetLayerName, this.baseValueSortingOrder);
			}
		}
		else
		{
			Debug.LogError("There is no Button Attached to this gameobject, but we need it. Please serialize the prefab.");
		}
	}

	private void ChangeLayersRecursively(Transform trans, LayerMask layerMask)
	{
		// Assigns the layer's int value to this object and then to each child, depth first.
		trans.gameObject.layer = layerMask;
		foreach (Transform child in trans)
		{
			this.ChangeLayersRecursively(child.transform, layerMask);
		}
	}

	private void ChangeSortingLayersRecursively(Transform trans, string sortingLayerName, int baseValueSortingLayer)
	{
		if (trans.renderer != null)
		{
			// An empty targetLayerName keeps each renderer's own sorting layer, but the order
			// offset below is still added.
			if (sortingLayerName != string.Empty)
			{
				trans.renderer.sortingLayerName = sortingLayerName;
			}
			// The offset is added to the existing order rather than replacing it, so the ordering
			// inside the prefab is kept. With a base of 10, orders 0 and 2 become 10 and 12.
			trans.renderer.sortingOrder += this.baseValueSortingOrder;
		}
		foreach (Transform child in trans)
		{
			this.ChangeSortingLayersRecursively(child.transform, sortingLayerName, baseValueSortingLayer);
		}
	}

	public void SelectabelButton_OnButtonGamepadOrKeyboardDeselect()
	{
		this.holdingButton.OnButtonGamepadOrKeyboardDeselect();
	}

	public void SelectabelButton_OnButtonGamepadOrKeyboardSelect()
	{
		this.holdingButton.OnButtonGamepadOrKeyboardSelect();
	}

	public void SelectabelButton_OnEnterDown()
	{
		this.holdingButton.OnEnterDown();
	}

	public void SelectabelButton_OnEnterUp()
	{
		this.holdingButton.OnEnterUp();
	}
}
