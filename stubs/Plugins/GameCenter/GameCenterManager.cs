// Stand-in of the Game Center plugin's GameCenterManager (iOS Native plugin), written from the calls in src/;
// not the plugin's code. Game Center is not there: the player never signs in, no score is reported or loaded,
// and no event is ever dispatched.
public static class GameCenterManager
{
    private static readonly EventDispatcherBase eventDispatcher = new EventDispatcherBase();

    public static EventDispatcherBase dispatcher
    {
        get { return eventDispatcher; }
    }

    public static void init()
    {
    }

    public static void reportScore(int score, string leaderboardId)
    {
    }

    public static void getScore(string leaderboardId, GCBoardTimeSpan timeSpan, GCCollectionType collection)
    {
    }
}
