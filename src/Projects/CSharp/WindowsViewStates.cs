// The view states of a Windows 8 app (ApplicationViewState).
public enum WindowsViewStates
{
    FullScreenLandscape,
    Filled,
    /// <summary>
    /// The only state that uses LOGOSCALE_SNAPPED.
    /// </summary>
    Snapped,
    FullScreenPortrait
}
