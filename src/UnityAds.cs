/*
 * Initializes Unity Ads in Start, where instance is also set, and shows the rewarded video. Only a
 * Finished result calls AdManager.instance.onAdRewarded, so skipped or failed videos pay nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    public static UnityAds instance;

    void Start()
    {
        instance = this;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
    }

    // The rewarded video; watched to the end, it pays the reward
    public void ShowAd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            AdManager.instance.onAdRewarded();
        }
    }
}
