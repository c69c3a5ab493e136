// Stand-in for Unity's Social API and the platform's own game centre: the local user signs in as
// this machine's user, and leaderboards keep each user's best score in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new GameCenterPlatform();

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }

        /// <summary>
        /// For tests: goes back to the default game centre and forgets every sign-in and score,
        /// as on a fresh launch.
        /// </summary>
        public static void Reset()
        {
            Active = new GameCenterPlatform();
            GooglePlayGames.PlayGamesPlatform.ForgetInstance();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    /// <summary>
    /// A local user that signs in as this machine's user.
    /// </summary>
    public class MachineLocalUser : ILocalUser
    {
        public string userName { get; private set; } = "";
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            userName = Environment.UserName;
            authenticated = true;
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    /// <summary>
    /// Keeps the best score of each user per leaderboard id, in memory.
    /// </summary>
    public abstract class ScoreKeepingPlatform : ISocialPlatform
    {
        private readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

        public abstract ILocalUser localUser { get; }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool signedIn = localUser.authenticated;
            if (signedIn)
            {
                Dictionary<string, long> scores;
                if (!boards.TryGetValue(board, out scores))
                {
                    scores = new Dictionary<string, long>();
                    boards[board] = scores;
                }
                long best;
                if (!scores.TryGetValue(localUser.userName, out best) || score > best)
                {
                    scores[localUser.userName] = score;
                }
            }
            if (callback != null)
            {
                callback(signedIn);
            }
        }

        public void ShowLeaderboardUI()
        {
            if (boards.Count == 0)
            {
                Debug.Log("Leaderboard: no scores yet");
                return;
            }
            foreach (string board in boards.Keys.OrderBy(id => id, StringComparer.Ordinal))
            {
                Debug.Log("Leaderboard " + board + ":");
                var ranked = boards[board]
                    .OrderByDescending(entry => entry.Value)
                    .ThenBy(entry => entry.Key, StringComparer.Ordinal);
                foreach (KeyValuePair<string, long> entry in ranked)
                {
                    Debug.Log("  " + entry.Key + ": " + entry.Value);
                }
            }
        }
    }

    internal class GameCenterPlatform : ScoreKeepingPlatform
    {
        private readonly MachineLocalUser user = new MachineLocalUser();

        public override ILocalUser localUser
        {
            get { return user; }
        }
    }
}
