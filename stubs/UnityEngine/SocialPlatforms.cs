// Stand-in for the game engine's social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and
// the sign-in service's plugin (GooglePlayGames.PlayGamesPlatform) over it. A local player signs
// in; unlocked achievements and each board's best score are kept in memory. Nothing is sent
// anywhere: each screen a player would see prints one line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today, Week, AllTime }

    public enum UserScope { Global, FriendsOnly }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        string formattedValue { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        TimeScope timeScope { get; set; }
        UserScope userScope { get; set; }
        string title { get; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowAchievementsUI();
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        ILeaderboard CreateLeaderboard();
    }

    /// <summary>The platform on this device: one local player, everything in memory.</summary>
    public class Local : ISocialPlatform
    {
        internal static List<string> achievements = new List<string>();
        internal static Dictionary<string, long> bestScores = new Dictionary<string, long>();
        internal readonly LocalUser user = new LocalUser();

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ShowAchievementsUI()
        {
            Engine.Output("sign-in: the achievements screen shows " + achievements.Count + " unlocked" + (achievements.Count > 0 ? ": " + string.Join(", ", achievements) : ""));
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated && !string.IsNullOrEmpty(achievementID) && progress >= 100.0;
            if (ok && !achievements.Contains(achievementID))
            {
                achievements.Add(achievementID);
                Engine.Output("sign-in: achievement unlocked: " + achievementID);
            }
            callback(ok);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated && (!bestScores.TryGetValue(board, out long best) || score > best))
            {
                bestScores[board] = score;
                Engine.Output("sign-in: score " + score + " posted to " + board);
            }
            callback(user.authenticated);
        }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback(userIDs.Select(id => id == user.id ? (IUserProfile)user : null).ToArray());
        }

        public ILeaderboard CreateLeaderboard()
        {
            return new Leaderboard { platform = this };
        }
    }

    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName { get { return "Player"; } }
        public string id { get { return "local"; } }

        /// <summary>
        /// Sign-in always succeeds here, while the real services can fail and pass false to the
        /// callback.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Engine.Output("sign-in: signed in as " + userName);
            callback(true);
        }
    }

    public class Score : IScore
    {
        public string userID { get; internal set; }
        public long value { get; internal set; }
        public string formattedValue { get { return value.ToString(); } }
    }

    public class Leaderboard : ILeaderboard
    {
        internal Local platform;
        public string id { get; set; }
        public TimeScope timeScope { get; set; }
        public UserScope userScope { get; set; }
        public string title { get { return id; } }
        public IScore[] scores { get; private set; }

        /// <summary>The board's scores, highest first.</summary>
        public void LoadScores(Action<bool> callback)
        {
            // timeScope and userScope are never read, so a load gives the board's one stored best,
            // credited to the local player, whatever the scopes; a real board filters by them.
            scores = Local.bestScores.Where(s => s.Key == id)
                .Select(s => (IScore)new Score { userID = platform.user.id, value = s.Value })
                .OrderByDescending(s => s.value).ToArray();
            callback(platform.user.authenticated);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active ?? (active = new Local()); }
            set { active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
    }
}

namespace GooglePlayGames
{
    using UnityEngine;

    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        /// <summary>Makes this the platform that Social calls go through.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void SignOut()
        {
            user.authenticated = false;
            Engine.Output("sign-in: signed out");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Engine.Output("sign-in: the leaderboard " + leaderboardId + " shows " + (Local.bestScores.TryGetValue(leaderboardId, out long best) ? "best " + best : "no score"));
        }
    }
}

namespace GooglePlayGames.BasicApi { }
