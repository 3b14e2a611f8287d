// Stand-in of the Game Center plugin's event and score types (iOS Native plugin): EventDispatcherBase,
// EventHandlerFunction, CEvent, LeaderBoardScoreData, GCBoardTimeSpan, GCCollectionType. Written from the calls
// in src/; not the plugin's code.
public delegate void EventHandlerFunction();

public class EventDispatcherBase
{
    // Game Center never shows or dismisses a view here, so the listener is never called.
    public void addEventListener(string eventName, EventHandlerFunction handler)
    {
    }
}

public class CEvent
{
    public object data;
}

public class LeaderBoardScoreData
{
    public string leaderBoardId;
    public string leaderBoardScore;
}

public enum GCBoardTimeSpan
{
    ALL_TIME
}

public enum GCCollectionType
{
    FRIENDS
}
