/// <summary>
/// Button that runs its serialized EventDelegate when released.
/// </summary>
public class PopupShopButtonNo : ButtonBase
{
    [UnityEngine.SerializeField]
    private EventDelegate ButtonPressAction;

    protected override void OnButtonUp()
    {
        ButtonPressAction.Execute();
    }
}
