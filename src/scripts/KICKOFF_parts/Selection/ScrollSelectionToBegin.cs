/// <summary>
/// Vertical scroll selection that instantly scrolls to item -10 at start instead of item 2.
/// </summary>
public class ScrollSelectionToBegin : ScrollSelectionVertical
{
	protected override void ScrollSelectionInit()
	{
		ScrollToItem(-10, true);
	}
}
