/*
 * Static wrappers over PlayGamesPlatform.Instance that unlock an achievement by reporting 100
 * percent, add achievement steps or post a leaderboard score, ignoring each success flag.
 */
using GooglePlayGames;

public class MyPlayService
{
    public static void UnlockAchievment(string id)
    {
        PlayGamesPlatform.Instance.ReportProgress(id, 100.0, (bool success) => { });
    }

    public static void IncrementAchievement(string id, int steps)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, steps, (bool success) => { });
    }

    public static void AddScoreToLeaderboard(string id, long score)
    {
        PlayGamesPlatform.Instance.ReportScore(score, id, (bool success) => { });
    }
}
