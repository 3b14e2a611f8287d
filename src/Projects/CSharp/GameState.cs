/// <summary>
/// Whether the game is in its menus (0) or in play (1).
/// </summary>
public enum GameState
{
    MENU,
    INGAME
}
