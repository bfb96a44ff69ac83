// Stand-in for Google Play Games (GooglePlayGames): signs in at once, keeps each leaderboard's
// reported scores in memory and prints them when the leaderboard is shown.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        readonly Dictionary<string, List<long>> leaderboards = new Dictionary<string, List<long>>();
        bool signedIn;

        public bool IsAuthenticated() => signedIn;

        /// <summary>
        /// Always succeeds and calls back at once in this stub, unlike Play Games, where sign-in
        /// runs asynchronously and can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Console.WriteLine("Play Games: signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!leaderboards.ContainsKey(board)) leaderboards[board] = new List<long>();
            leaderboards[board].Add(score);
            Console.WriteLine($"Play Games: score {score} reported to {board}");
            callback(signedIn);
        }

        public void ShowLeaderboardUI(string board)
        {
            List<long> scores = leaderboards.GetValueOrDefault(board, new List<long>());
            scores.Sort((a, b) => b.CompareTo(a));
            Console.WriteLine($"Play Games: leaderboard {board}: {string.Join(", ", scores)}");
        }
    }
}
