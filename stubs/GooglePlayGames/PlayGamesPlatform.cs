// Stand-in for Google Play Games (GooglePlayGames): Activate only logs; sign-in, achievements and scores are
// the in-memory UnityEngine.Social stand-in.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Debug.Log("PlayGamesPlatform.Activate: the local player signs in through Social.localUser");
            return Instance;
        }
    }
}
