/*
 * Moves the Scrollbar_Front child vertically to follow the scrollPercent of the ScrollSelection
 * found among the parent's children. It moves only when that percent changes.
 */
using UnityEngine;

public class Scrollbar : MonoBehaviour
{
	private ScrollSelection scrollSelection;

	private GameObject scroller;

	private float percentage;

	private float scrollPosition;

	private float minPosition = 1.95f;

	private float maxPosition = -1.95f;

	private void Start()
	{
		this.scrollSelection = base.transform.parent.GetComponentInChildren<ScrollSelection>();
		this.scroller = base.transform.FindChild("Scrollbar_Front").gameObject;
		// Runs one update at start. Because percentage starts at 0, a scrollPercent of 0 leaves
		// the handle where the scene placed it.
		this.Update();
	}

	private void Update()
	{
		if (this.scrollSelection != null)
		{
			if (this.percentage != this.scrollSelection.scrollPercent)
			{
				this.percentage = this.scrollSelection.scrollPercent;
				// Linear map from percent to y: 0 gives 1.95, 0.5 gives 0 and 1 gives -1.95, so
				// the handle runs from top to bottom.
				this.scrollPosition = this.scrollSelection.scrollPercent * (this.maxPosition - this.minPosition) + this.minPosition;
				this.scroller.transform.localPosition = new Vector2(this.scroller.transform.localPosition.x, this.scrollPosition);
			}
		}
		else
		{
			Debug.LogError("scrollSelection is null (Scrollbar.cs , Line: 16)");
		}
	}

	public void SetNewSelection()
	{
		// Call this after the ScrollSelection under the parent is replaced, since Start looks it
		// up only once.
		this.scrollSelection = base.transform.parent.GetComponentInChildren<ScrollSelection>();
	}
}
