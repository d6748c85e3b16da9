// Stand-in for Unity's social API (UnityEngine.Social and UnityEngine.SocialPlatforms): sign-in,
// leaderboards and achievements, with no network. The default platform is Local; Google Play
// Games (PlayGamesPlatform.cs) replaces it through Social.Active. The local player's sign-in
// succeeds; scores and achievement progress are kept in memory per id, and a board is shown as
// lines in the log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    public class LocalUser : ILocalUser
    {
        public string userName { get; set; }
        public bool authenticated { get; set; }

        public LocalUser(string userName)
        {
            this.userName = userName;
        }

        /// <summary>
        /// Sign-in always succeeds.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Social: signed in as " + userName);
            if (callback != null) callback(true);
        }
    }

    /// <summary>
    /// In-memory platform. Reports fail (callback false) until the local user has signed in.
    /// </summary>
    public class Local : ISocialPlatform
    {
        /// <summary>
        /// Best score per leaderboard id.
        /// </summary>
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        /// <summary>
        /// Highest progress (0 to 100) per achievement id.
        /// </summary>
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        /// <summary>
        /// Every report in order, e.g. "ReportScore board 123 ok", "ReportProgress ach 100 failed".
        /// </summary>
        public readonly List<string> events = new List<string>();

        private readonly LocalUser user;
        private readonly string name;

        public Local() : this("Local", "Player")
        {
        }

        protected Local(string platformName, string userName)
        {
            name = platformName;
            user = new LocalUser(userName);
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated && !string.IsNullOrEmpty(board);
            if (ok)
            {
                long best;
                if (!scores.TryGetValue(board, out best) || score > best)
                {
                    scores[board] = score;
                }
            }
            Record("ReportScore " + board + " " + score + (ok ? " ok" : " failed"));
            if (callback != null) callback(ok);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated && !string.IsNullOrEmpty(achievementID);
            if (ok)
            {
                double before;
                if (!achievements.TryGetValue(achievementID, out before) || progress > before)
                {
                    achievements[achievementID] = progress;
                }
            }
            Record("ReportProgress " + achievementID + " " + progress + (ok ? " ok" : " failed"));
            if (callback != null) callback(ok);
        }

        /// <summary>
        /// Logs every board, one line per board.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            Debug.Log(name + ": leaderboards (" + scores.Count + ")");
            foreach (KeyValuePair<string, long> board in scores.OrderBy(b => b.Key, StringComparer.Ordinal))
            {
                Debug.Log(name + ":   " + board.Key + ": " + user.userName + " " + board.Value);
            }
        }

        /// <summary>
        /// Logs one board.
        /// </summary>
        protected void ShowOneLeaderboard(string board)
        {
            long best;
            Debug.Log(name + ": leaderboard " + board);
            if (board != null && scores.TryGetValue(board, out best))
            {
                Debug.Log(name + ":   1. " + user.userName + " " + best);
            }
            else
            {
                Debug.Log(name + ":   (no scores)");
            }
        }

        private void Record(string e)
        {
            events.Add(e);
            Debug.Log(name + ": " + e);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform active;

        /// <summary>
        /// The platform all calls go to; a new Local one when none was set (setting null resets it).
        /// </summary>
        public static ISocialPlatform Active
        {
            get
            {
                if (active == null)
                {
                    active = new Local();
                }
                return active;
            }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}
