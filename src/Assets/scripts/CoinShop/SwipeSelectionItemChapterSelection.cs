/// <summary>
/// A swipe-selection item that also carries a chapter number, set in the inspector.
/// </summary>
public class SwipeSelectionItemChapterSelection : SwipeSelectionItem
{
	public int myChapter;
}
