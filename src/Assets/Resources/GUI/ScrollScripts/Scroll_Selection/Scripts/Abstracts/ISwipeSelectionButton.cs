/// <summary>
/// Contract for a button that is notified through OnButtonSwipeSelected when a swipe selects it.
/// </summary>
public interface ISwipeSelectionButton
{
	void OnButtonSwipeSelected();
}
