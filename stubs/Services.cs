// Stand-ins for the Unity Ads and Google Play Games services, reached through Unity's Social API.
// No ad is shown and no server is asked: an initialized ad is always ready and ends in the next
// frame, watched to the end unless a test sets another result; the signed-in player is this
// machine's user, and each leaderboard is kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized;
        public static ShowResult result = ShowResult.Finished;
        public static void Initialize(string gameId) => isInitialized = true;
        public static bool isReady() => isInitialized;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("ad: " + placementId);
            ShowResult end = result;
            FrameLoop.nextFrame += () => showOptions.resultCallback(end);
        }
    }
}

namespace UnityEngine
{
    public interface ILocalUser
    {
        string id { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public static class Social
    {
        /// <summary>
        /// Null until PlayGamesPlatform.Activate, so ReportScore fails and localUser throws before
        /// that. In Unity, Social.Active defaults to a built-in platform instead.
        /// </summary>
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Active == null)
            {
                callback(false);
                return;
            }
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        private readonly Dictionary<string, Dictionary<string, long>> leaderboards = new Dictionary<string, Dictionary<string, long>>();

        public static void Activate() => Social.Active = Instance;

        public ILocalUser localUser => this;
        public string id { get; private set; }
        public string userName => id;

        public void Authenticate(Action<bool> callback)
        {
            id = Environment.UserName;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (id == null)
            {
                callback(false);
                return;
            }
            if (!leaderboards.TryGetValue(board, out Dictionary<string, long> scores))
            {
                leaderboards[board] = scores = new Dictionary<string, long>();
            }
            scores[id] = Math.Max(score, scores.GetValueOrDefault(id));
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            Debug.Log("leaderboard " + board + ":");
            int rank = 1;
            foreach (KeyValuePair<string, long> entry in leaderboards.GetValueOrDefault(board, new Dictionary<string, long>()).OrderByDescending(e => e.Value))
            {
                Debug.Log($"  {rank++}. {entry.Key} {entry.Value}");
            }
        }
    }
}
