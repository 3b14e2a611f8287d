// Stand-in of the Google Play Games plugin's PlayGamesPlatform (Google), written from the calls in src/; not the
// plugin's code. A sign-in service that is not there: Activate does nothing and no one is ever signed in.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        private PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return instance;
        }
    }
}
