/*
 * Reports player progress to MyPlayService achievements and leaderboards, keeping running totals
 * in PlayerPrefs keys that are not prefixed by country. Instance is assigned in Start, so callers
 * must wait until Start has run.
 */
using UnityEngine;

public class PlayManager : MonoBehaviour
{
    public static PlayManager Instance;
    int cnt;
    int money;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }

    public void musicGuessed()
    {
        cnt = PlayerPrefs.GetInt("musicsGuessed");
        cnt++;
        PlayerPrefs.SetInt("musicsGuessed", cnt);
        // The first-guess achievement is unlocked only when the stored total reaches exactly 1.
        if (cnt == 1)
        {
            MyPlayService.UnlockAchievment("ACHIEVEMENT_FIRST_EXPERT_ID");
        }
        MyPlayService.IncrementAchievement("ACHIEVEMENT_100_SUCCESS_ID", 1);
        MyPlayService.AddScoreToLeaderboard("LEADERBOARD_EXPERTS_ID", cnt);
    }

    public void categoryOpened()
    {
        MyPlayService.IncrementAchievement("ACHIEVEMENT_VIP_ID", 1);
    }

    public void moneyIncreased(int amount)
    {
        // The submitted score is the running sum of every amount, so 2000 then 4000 submits 6000.
        money = PlayerPrefs.GetInt("moneyCollected");
        money += amount;
        PlayerPrefs.SetInt("moneyCollected", money);
        MyPlayService.AddScoreToLeaderboard("LEADERBOARD_MILLIONERS_ID", money);
    }

    void Update()
    {
    }

}
