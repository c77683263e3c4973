/*
 * Runs the daily-bonus panel, AdMob interstitial and banner ads, and a rewarded video, and keeps
 * their state in PlayerPrefs. Start records the day of year of the first launch, counts the days
 * since then and passes that count to bonusesActive. bonusesActive dims claimed slots to alpha 150
 * and greys future slots to alpha 130. dailyBonusClaim then pays every slot whose text is still at
 * alpha 255, so these alpha values are the state the two methods share. Each closed interstitial
 * is replaced by a new one, and requestRewardVideo sets isRewarded, which onAdRewarded needs
 * before it pays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;
public class AdManager : MonoBehaviour
{
    public Button ratebutEng;
    public Button videobutEng;
    public CategoryManager catmanagerEng;
    /// <summary>
    /// Three parallel arrays with one entry per day; the loops index 0 to 6, so each needs at least
    /// seven elements. Entries in 1 and 2 carry a Text and entries in 3 an Image, and the text in 2
    /// is read as the coin amount.
    /// </summary>
    public GameObject[] EngDailyBonus1;
    public GameObject[] EngDailyBonus2;
    public GameObject[] EngDailyBonus3;

    public static AdManager instance;

    public audioManager audiomanager;
    public GameObject coinsRewardAnim;
    public Text coinsRewardnum;
    public Transform parent;

    public InterstitialAd interstitial;
    public BannerView bannerAd;
    /// <summary>
    /// Counts interstitial closes in this session and drives the every-third-close prompt.
    /// </summary>
    int cntAd = 0;
    private void Awake()
    {
        // Awake runs before Start, so the SDK is initialised before RequestInterstitial loads
        // anything.
        MobileAds.Initialize("YOUR_ADMOB_APP_ID");


    }

    void Start()
    {
        instance = this;
        DateTime now = DateTime.Now;
        RequestInterstitial();
        
        if (PlayerPrefs.HasKey("rated"))
        {
            ratebutEng.interactable = false;
        }
        else
        {
            ratebutEng.interactable = true;
        }
        // On the first run only, this stores the starting day and zero claimed slots.
        if (!PlayerPrefs.HasKey("firstRegistered"))
        {
            PlayerPrefs.SetInt("firstRegistered", now.DayOfYear );
            PlayerPrefs.SetInt("EngDailyGot", 0);
        }

        // For example, first day 40 and today 43 gives need 3, and bonusesActive(4) greys slots 4
        // to 6. After a year change DayOfYear is smaller, need becomes 100, and bonusesActive(101)
        // greys no slot.
        int need = now.DayOfYear - PlayerPrefs.GetInt("firstRegistered");
        Debug.Log(now.DayOfYear);
        
        Debug.Log(PlayerPrefs.GetInt("firstRegistered"));
        if (need < 0)
        {
            need = 100;
        }
        Debug.Log("bonusday " + (need + 1));
        
        bonusesActive(need + 1);
        StartCoroutine(after2sec());
        StartCoroutine(after30sec(need));
    }

    IEnumerator after30sec(int need)
    {
        yield return new WaitForSeconds(30);
        // The achievement unlocks only when more than one day has passed since the first run,
        // checked 30 seconds after start.
        if (need > 1)
        {
            MyPlayService.UnlockAchievment("YOUR_ACHIEVEMENT_ID");
        }
    }
    IEnumerator after2sec()
    {
        yield return new WaitForSeconds(2);
        RequestBanner();
    }

	public void dailyBonusClaim()
    {
        int claimed = 0;
        for(int i = 0; i < 7; i++)
        {
            // Alpha 255 means bonusesActive has neither dimmed nor greyed the slot, so it is open
            // and unclaimed.
            if (((Color32)EngDailyBonus2[i].GetComponent<Text>().color).a == 255)
            {
                // int.Parse throws if the slot text is not a whole number.
                claimed += int.Parse(EngDailyBonus2[i].GetComponent<Text>().text);
                catmanagerEng.MoneyIncreased(int.Parse(EngDailyBonus2[i].GetComponent<Text>().text));
				if(i != 7)
				{
					// Saves the index after the last slot paid, so the next bonusesActive dims
					// every slot up to it.
					PlayerPrefs.SetInt("EngDailyGot", i + 1);
				}
            }
        }
        if (claimed > 0)
        {
            coinsRewardnum.text = "+" + claimed;
            GameObject temp = Instantiate(coinsRewardAnim, parent);
            temp.SetActive(true);

            // The animation copy is removed after one second.
            Destroy(temp, 1f);

            audiomanager.TourSuccess();
        }
        DateTime now = DateTime.Now;
        int need = now.DayOfYear - PlayerPrefs.GetInt("firstRegistered");
        if ( need < 0 )
        {
            need = 100;
        }
        // Redraws at once, so the slots just claimed drop to alpha 150 and are not paid again.
        bonusesActive(need+1);
    }

    public void bonusesActive(int need)
    {
        int got = PlayerPrefs.GetInt("EngDailyGot");
        for (int i = 0; i < got; i++)
        {
            // Only alpha changes and the RGB stays, so claimed slots look faded rather than grey.
            Color32 col = EngDailyBonus1[i].GetComponent<Text>().color;
            col.a = 150;
            EngDailyBonus1[i].GetComponent<Text>().color = col;

            col = EngDailyBonus2[i].GetComponent<Text>().color;
            col.a = 150;
            EngDailyBonus2[i].GetComponent<Text>().color = col;


            col = EngDailyBonus3[i].GetComponent<Image>().color;
            col.a = 150;
            EngDailyBonus3[i].GetComponent<Image>().color = col;

        }
        // A parameter of days+1 leaves slots 0 to days open and greys the rest.
        for (int i = need; i < 7; i++)
        {
            Color32 col = new Color32(130, 130, 130, 130);
            EngDailyBonus1[i].GetComponent<Text>().color = col;
            EngDailyBonus2[i].GetComponent<Text>().color = col;
            EngDailyBonus3[i].GetComponent<Image>().color = col;
        }

        

    }
    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
        // The subscription is per instance, so each new InterstitialAd gets its own handler.
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
    }
    void RequestBanner()
    {
        bannerAd = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        this.bannerAd.LoadAd(request);
        bannerAd.OnAdLoaded += BannerAd_OnAdLoaded;
        // Show is called right away and again from BannerAd_OnAdLoaded when loading finishes.
        bannerAd.Show();
    }

    private void BannerAd_OnAdLoaded(object sender, System.EventArgs e)
    {
        bannerAd.Show();
    }

    private void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {
        // The closed ad is unsubscribed and destroyed before a replacement is requested.
        interstitial.OnAdClosed -= Interstitial_OnAdClosed;
        interstitial.Destroy();
        RequestInterstitial();
        cntAd++;
        // The prompt fires on closes 3, 6, 9 and so on.
        if (cntAd % 3 == 0)
        {
            MessageBox.instance.removeAds();
        }
    }

    public void showInterstial()
    {
        if (interstitial.IsLoaded())
        {
            // Showing is skipped only when NoAds is stored as 1.
            if (!PlayerPrefs.HasKey("NoAds") || ((PlayerPrefs.HasKey("NoAds") &&  PlayerPrefs.GetInt("NoAds") != 1)))
            {
                interstitial.Show();
            }
        }
    }

    private bool canShow(int lastDay, int lastHour, int day, int hour)
    {
        // A different day of year always allows it. Within a day the hours must differ by more
        // than one: last 14 and now 16 is allowed, now 15 is not.
        if (lastDay != day) return true;
        if (hour - lastHour > 1) return true;
        return false;

    }
    public void requestRewardVideo()
    {
        DateTime now = DateTime.Now;
            if (canShow(PlayerPrefs.GetInt("lastVideoDay"), PlayerPrefs.GetInt("lastVideoHour"), now.DayOfYear, now.Hour))
            {
                // The flag is set before the ad plays so onAdRewarded can tell that this request
                // started it.
                isRewarded = true;

                UnityAds.instance.ShowAd();
            }
    }

    public bool isRewarded;
    public void onAdRewarded()
    {
        // A callback with no pending request pays nothing, and clearing the flag stops a second
        // payout.
        if (!isRewarded)
            return;

        isRewarded = false;

        DateTime now = DateTime.Now;
        // The cooldown counts from the moment of reward, not from the request.
        PlayerPrefs.SetInt("lastVideoDay", now.DayOfYear);
        PlayerPrefs.SetInt("lastVideoHour", now.Hour);

        catmanagerEng.MoneyIncreased(catmanagerEng.VideoRewardCost);

        coinsRewardnum.text = "+" + catmanagerEng.VideoRewardCost;
        GameObject temp = Instantiate(coinsRewardAnim, parent);
        temp.SetActive(true);

        Destroy(temp, 1f);

        audiomanager.TourSuccess();
        // The same amount also goes to PlayManager, besides the category manager credit above.
        PlayManager.Instance.moneyIncreased(catmanagerEng.VideoRewardCost);
    }

    void Update()
    {
        
    }
}
