// Stand-in for Google Play Games and Unity's Social API, written for this project: sign-in works only once
// Play Games is set up and activated; the best score reported to each leaderboard is kept in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;

namespace UnityEngine
{
    public static class Social
    {
        public static PlayGamesPlatform Active;
        public static LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
                PlayGamesPlatform.scores[board] = Math.Max(score, PlayGamesPlatform.scores.GetValueOrDefault(board));
            callback(localUser.authenticated);
        }
    }

    public class LocalUser
    {
        public bool authenticated;
        public void Authenticate(Action<bool> callback) { callback(authenticated = Social.Active != null); }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance;
        public static Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }
        public static void Activate() { Social.Active = Instance; }
        public void ShowLeaderboardUI(string board) { Console.WriteLine("leaderboard " + board + ": " + scores.GetValueOrDefault(board)); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder { public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); } }
    }

    public enum ResponseStatus { Failure = -1, Success = 1 }
}
