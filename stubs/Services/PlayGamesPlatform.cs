// Stand-in for the Google Play Games plugin (namespace GooglePlayGames): PlayGamesPlatform.Activate()
// makes one in-memory platform the active one of UnityEngine.Social. It behaves like the Local
// platform of Social.cs (sign-in succeeds, scores and achievements kept per id, boards logged)
// and can show a single board by id.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        private static PlayGamesPlatform instance;

        private PlayGamesPlatform() : base("PlayGames", "Player")
        {
        }

        /// <summary>
        /// The one platform, created on first use; it keeps its signed-in user and records across
        /// activations.
        /// </summary>
        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            ShowOneLeaderboard(leaderboardId);
        }
    }
}
