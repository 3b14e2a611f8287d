// Stand-in of the TouchSense haptics plugin's TouchSense (Immersion), written from the calls in src/; not the
// plugin's code. There is no vibration device here: the effects are accepted and nothing plays.
public class TouchSense
{
    private static readonly TouchSense touchSense = new TouchSense();

    private TouchSense()
    {
    }

    public static TouchSense instance
    {
        get { return touchSense; }
    }

    public void playBuiltinEffect(int effectId)
    {
    }

    public void stopPlayingBuiltinEffect()
    {
    }
}
