public static class W8SnapView
{
    // The snap view covers the game while the window shares the screen; its logo is sized for the state.
    public static void SetSnapState(WindowsViewStates viewState)
    {
        if (SnapView.instance == null)
            return;

        // Visible only while Snapped or Filled. Both full-screen states hide it.
        SnapView.instance.gameObject.SetActive(viewState == WindowsViewStates.Snapped || viewState == WindowsViewStates.Filled);
        SnapView.SetLogoScale(viewState == WindowsViewStates.Snapped ? SnapView.LOGOSCALE_SNAPPED : SnapView.LOGOSCALE_FILLED);
    }
}
