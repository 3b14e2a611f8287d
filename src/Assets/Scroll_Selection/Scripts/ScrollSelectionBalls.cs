/*
 * Horizontal ball selection that, after base setup, jumps instantly to item 1, or to item 0 when
 * isNewPlayer is false.
 */
using UnityEngine;

public class ScrollSelectionBalls : ScrollSelectionHorizontal 
{
	protected override void Awake()
	{
		bool isNewPlayer = true;
		base.Awake();
		if(isNewPlayer)
		{
			ScrollToItem(1, true);
		} else ScrollToItem(0, true);
	}
	protected override void ClickedOnSelection()
	{
		base.ClickedOnSelection();
	}


}
