/*
 * Builds and updates the indicator points under the coin shop scroller. Init must be called with
 * the scroller first: it creates one point per item from pointPrefab around this object and stores
 * the scroller. Until then, Update only forces the scale to one. On each selection change, all
 * points turn grey and unselected. The selected item's id is then mapped to a point index that
 * depends on the like-us and offer wall status. RemovePoint deletes one point and shifts the rest.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShopItemPoints : MonoBehaviour
{
	private Color white = new Color(1f,1f,1f);
	private Color grey = new Color(0.5f,0.5f,0.5f);
	
	private Sprite unselectedPoint;
	private Sprite selectedPoint;
	[SerializeField] private GameObject pointPrefab;
	[SerializeField] float anchorOffset = 0.7f; // Offset between Points
	private ScrollSelection scrollSelection;
	private GameObject selectedObject;
	[SerializeField] private GameObject coinShopScrollSelection;
	int itemCount;
	private List<SpriteRenderer> itemPoints;
	
	private bool[] currentSelected;
	private Color[] currentColor;
	/// <summary>
	/// Guards Update, since scrollSelection and the arrays exist only after Init.
	/// </summary>
	private bool inited = false;
	
	
	public void Init(ScrollSelection mScroll)
	{
		inited = true;
		itemCount = mScroll.countItems;
		unselectedPoint = SpriteLoader.GetSprite("screens_general", "levelpack_point_unsel");
		selectedPoint = SpriteLoader.GetSprite("screens_general", "levelpack_point_sel");
		
		itemPoints = new List<SpriteRenderer>();
		currentSelected = new bool[itemCount];
		currentColor = new Color[itemCount];
		
		for (int i = 0; i < itemCount; i++) 
		{
			GameObject go = Instantiate(pointPrefab) as GameObject;
			go.name = i.ToString();
			itemPoints.Add(go.GetComponent<SpriteRenderer>());
			go.transform.parent = transform;
			// Example with 4 items and offset 0.7: the points sit at -1.4, -0.7, 0 and +0.7
			// relative to this object.
			itemPoints[i].transform.position = new Vector3(transform.position.x - (itemCount * anchorOffset/2) + anchorOffset*i, transform.position.y, transform.position.z);
			itemPoints[i].transform.localScale = Vector3.one;
		}
		
		scrollSelection = mScroll;		
	}
	
	void Awake()
	{
		unselectedPoint = SpriteLoader.GetSprite("screens_general", "levelpack_point_unsel");
		selectedPoint = SpriteLoader.GetSprite("screens_general", "levelpack_point_sel");
	}

	private void ReassignSprites()
	{
		unselectedPoint = SpriteLoader.GetSprite("screens_general", "levelpack_point_unsel");
		selectedPoint = SpriteLoader.GetSprite("screens_general", "levelpack_point_sel");
	}
	
	void Update()
	{
		// Keeps the holder at unit scale every frame.
		if(transform.localScale.x != 1)
		{
			transform.localScale = Vector3.one;
		}
		if (inited && this.selectedObject != this.scrollSelection.selectedItem)
		{
			this.selectedObject = this.scrollSelection.selectedItem;
			
			ReassignSprites();
			
			for (int i = 0; i < currentSelected.Length; i++)
			{
				currentSelected[i] = false;
				currentColor[i] = grey;
			}
			
			// Without like-us: id 5 maps to point 2, id 6 to point 3, other ids above 1 to id + 2
			// (e.g. 3 to 5), and ids 0 and 1 keep their index.
			if (GameController.instance.GetLikedUsStatus == false)
			{
				int currentId = int.Parse(selectedObject.GetComponent<SwipeSelectionItem>().GetItemId());
				if(currentId == 5) {
					
					currentId = 2;
					currentSelected[currentId] = true;
					currentColor[currentId] = white;
				} else if(currentId == 6) {
					currentId = 3;
					currentSelected[currentId] = true;
					currentColor[currentId] = white;
				}
				else if(currentId > 1 && currentId != 5 && currentId != 6)
				{
					currentId = currentId + 2;
					currentSelected[currentId] = true;
					currentColor[currentId] = white;
				}
				else 
				{
					currentSelected[currentId] = true;
					currentColor[currentId] = white;
				}
			}
			else if ( ScrollSelectionCoinShop.GetOfferWallStatus() == true && GameController.instance.GetLikedUsStatus)
			{
				int currentId = int.Parse(selectedObject.GetComponent<SwipeSelectionItem>().GetItemId());
				if(currentId == 6) {
					currentId = 2;
					currentSelected[currentId] = true;
					currentColor[currentId] = white;
				} else if(currentId > 1 && currentId != 5 && currentId != 6)
				{
					currentId = currentId + 1;
					currentSelected[currentId] = true;
					currentColor[currentId] = white;
				}
				else 
				{
					currentSelected[currentId] = true;
					currentColor[currentId] = white;
				}
			}
			else
			{
				// Otherwise the item id is used directly as the point index.
				currentSelected[int.Parse(selectedObject.GetComponent<SwipeSelectionItem>().GetItemId())] = true;
				currentColor[int.Parse(selectedObject.GetComponent<SwipeSelectionItem>().GetItemId())] = white;
			}
			UpdatePointSprites();
		}
	}
	
	private void UpdatePointSprites()
	{
		for (int i = 0; i < itemCount; i++) 
		{
			if (currentSelected[i] == true) 
			{
				itemPoints[i].sprite = selectedPoint;
			}
			else
			{
				itemPoints[i].sprite = unselectedPoint;
			}
			itemPoints[i].color = currentColor[i];
		}
	}
	
	/// <summary>
	/// removes one fixed point when there are no more facebook or offerwallpackages.
	/// </summary>
	/// <param name="pointToRemove">point to remove.</param>
	public void RemovePoint(int pointToRemove)
	{
		// itemCount is re-read from the scroller, so the scroller must already hold one item
		// fewer, or UpdatePointSprites would index past the shortened list.
		Destroy(itemPoints[pointToRemove].gameObject);
		itemPoints.RemoveAt(pointToRemove);
		itemCount = scrollSelection.countItems;
		
		NewWorldOrderPoints(pointToRemove);
	}
	
	/// <summary>
	/// Change's the points position (remove) and post-shift.
	/// </summary>
	/// <param name="_pointToRemove">point to remove. Must be index.</param>
	public void NewWorldOrderPoints(int _pointToRemove)
	{
		// Points at or after the removed index move half an offset left and earlier ones half an
		// offset right. Example with offset 0.7 and 4 points, removing index 1: -1.4, 0, 0.7
		// become -1.05, -0.35, 0.35, the layout Init gives for 3 items.
		for (int i = 0; i < itemPoints.Count; i++) 
		{
			if (i >= _pointToRemove)
			{
				itemPoints[i].transform.Translate(new Vector3(-(anchorOffset * 0.5f), 0, 0));
			} 
			else if (i < _pointToRemove) 
			{
				itemPoints[i].transform.Translate(new Vector3(anchorOffset * 0.5f, 0, 0));				
			}
		}
	}
}
