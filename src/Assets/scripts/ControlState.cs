/// <summary>
/// Lists three control states: PAD_ONSCREEN, MOUSE_RELATIVE and DIRECT.
/// </summary>
public enum ControlState
{
    PAD_ONSCREEN,
    MOUSE_RELATIVE,
    DIRECT
}
