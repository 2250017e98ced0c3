// Stand-in for the Google Play Games plug-in: it only keeps what it is given. The sign-in and the
// leaderboard that Activate puts behind UnityEngine.Social are in stubs/UnityEngine.cs.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static bool activated;
        public static BasicApi.PlayGamesClientConfiguration configuration;

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config)
        {
            configuration = config;
        }

        public static void Activate()
        {
            activated = true;
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
