// Stand-in for Google Play Games (sign-in, achievements, leaderboards): no server; it prints each
// call, keeps what was reported in memory and answers success.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public void ReportProgress(string id, double percent, Action<bool> callback)
        {
            Console.WriteLine("achievement " + id + ": " + percent + "%");
            progress[id] = Math.Max(percent, progress.GetValueOrDefault(id));
            // Answers true at once even with no signed-in player, unlike Play Games, where
            // reporting needs an authenticated user.
            callback(true);
        }

        public void IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            this.steps[id] = this.steps.GetValueOrDefault(id) + steps;
            Console.WriteLine("achievement " + id + ": " + this.steps[id] + " steps");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("leaderboard " + board + ": " + score);
            scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            callback(true);
        }
    }
}
