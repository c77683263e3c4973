/*
 * Drives the example scene through the scripts' public methods and checks PlayerPrefs, object
 * state and the stubs' records. Each test seeds PlayerPrefs, then calls Start, which reloads the
 * scene and plays one frame so the scripts read those prefs. The prefs file, SoundStatus,
 * UnityPurchasing.paying and the Play Games records outlive a reload, so the constructor resets
 * them and tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new player and drives the scene as the typed commands do
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so this runs before each one. BannerController.isDown
    /// and PlayerLoop.time are not reset.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        SoundTurn.SoundStatus = true;
        UnityPurchasing.paying = false;
        PlayGamesPlatform.Instance.progress.Clear();
        PlayGamesPlatform.Instance.steps.Clear();
    }

    static void Start()
    {
        Scene.Load();
        PlayerLoop.Play(0);
    }

    static GameObject Find(string name) => PlayerLoop.world.First(g => g.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static Button Pressed(string name) => new GameObject(name).AddComponent<Button>();
    static int Money => PlayerPrefs.GetInt("Eng_money");
    static byte[] Alphas(GameObject[] days) => days.Select(d => d.GetComponent<Text>().color.a).ToArray();

    [Fact]
    public void ProgressIsRestoredOnStart()
    {
        PlayerPrefs.SetString("Eng_1", "opened");
        PlayerPrefs.SetString("Eng_1_0", "passed");
        PlayerPrefs.SetString("Eng_1_14", "passed");
        // Category 1 is opened with tours 0 and 14 passed and tour 3 failed. Only passed counts,
        // so its score must read 2/15.
        PlayerPrefs.SetString("Eng_1_3", "failed");
        Start();
        Assert.True(Find("Icon2").activeSelf);
        Assert.False(Find("Locked2").activeSelf);
        Assert.Equal("2/15", Get<Text>("Score2").text);
        Assert.False(Find("Icon1").activeSelf);
    }

    [Fact]
    public void BuyingACategoryAsksThenTakesItsCost()
    {
        // Pop costs 500, so the 600 coins leave 100 after yes.
        PlayerPrefs.SetInt("Eng_money", 600);
        Start();
        CategoryManager.instance.OnClicked(Pressed("2"));
        Assert.True(Find("AreYouSure").activeSelf);
        Assert.Equal("Pop", Get<Text>("AreYouSure").text);
        MessageBox.instance.yes();
        Assert.False(Find("AreYouSure").activeSelf);
        Assert.Equal("opened", PlayerPrefs.GetString("Eng_1"));
        Assert.True(Find("Icon2").activeSelf);
        Assert.Equal(100, Money);
        Assert.Equal(1, PlayGamesPlatform.Instance.steps["ACHIEVEMENT_VIP_ID"]);

        // With 100 coins, Jazz at 1000 is refused: no Eng_2 key is stored and no coins are taken.
        CategoryManager.instance.OnClicked(Pressed("3"));
        Assert.True(Find("NotEnoughCoins").activeSelf);
        Assert.False(Find("AreYouSure").activeSelf);
        Assert.False(PlayerPrefs.HasKey("Eng_2"));
        Assert.Equal(100, Money);
    }

    [Fact]
    public void PlayingACategoryGuessesItsTours()
    {
        PlayerPrefs.SetString("Eng_1", "opened");
        Start();
        var game = Get<GameController>("Game");
        CategoryManager.instance.OnClicked(Pressed("2"));
        Assert.True(Find("GameplayScreen").activeSelf);
        Assert.False(Find("CategoryScreen").activeSelf);
        // Category 1, tour 0 plays musics[15], which is Song 16.
        Assert.Equal("Song 16", game.music.clip.name);

        game.answer("Song 17");
        Assert.False(PlayerPrefs.HasKey("Eng_1_0"));
        Assert.Equal("Song 16", game.music.clip.name);

        // Matching ignores case. The pass moves play to tour 1, Song 17, and the score counts one
        // passed tour.
        game.answer("song 16");
        Assert.Equal("passed", PlayerPrefs.GetString("Eng_1_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("musicsGuessed"));
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_FIRST_EXPERT_ID"]);
        Assert.Equal("Song 17", game.music.clip.name);
        Assert.Equal("1/15", Get<Text>("Score2").text);

        CategoryManager.instance.onBackClickIngame();
        Assert.True(Find("CategoryScreen").activeSelf);
        Assert.False(Find("GameplayScreen").activeSelf);
    }

    [Fact]
    public void DailyBonusPaysTheDaysReachedOnce()
    {
        // Registered three days ago with nothing claimed, days 1 to 4 count as reached: their coin
        // labels show alpha 255 and the other three 130. Claiming pays 100 + 200 + 300 + 400 =
        // 1000.
        PlayerPrefs.SetInt("firstRegistered", DateTime.Now.DayOfYear - 3);
        PlayerPrefs.SetInt("EngDailyGot", 0);
        Start();
        var ads = AdManager.instance;
        Assert.Equal(new byte[] { 255, 255, 255, 255, 130, 130, 130 }, Alphas(ads.EngDailyBonus2));
        ads.dailyBonusClaim();
        Assert.Equal(1000, Money);
        Assert.Equal(4, PlayerPrefs.GetInt("EngDailyGot"));
        Assert.Equal(new byte[] { 150, 150, 150, 150, 130, 130, 130 }, Alphas(ads.EngDailyBonus1));
        ads.dailyBonusClaim();
        Assert.Equal(1000, Money);

        // With a registration day after today and a reload, every day's image must be at full
        // alpha.
        PlayerPrefs.SetInt("firstRegistered", DateTime.Now.DayOfYear + 1);
        PlayerPrefs.SetInt("EngDailyGot", 0);
        Start();
        Assert.All(AdManager.instance.EngDailyBonus3, d => Assert.Equal(255, d.GetComponent<Image>().color.a));
    }

    [Fact]
    public void EveryFifthClickShowsAnInterstitial()
    {
        Start();
        var ads = AdManager.instance;
        var first = ads.interstitial;
        // Four clicks keep the interstitial loaded at start; after fourteen it has been replaced.
        for (int i = 0; i < 4; i++) CategoryManager.instance.onBackClickIngame();
        Assert.Same(first, ads.interstitial);
        for (int i = 0; i < 10; i++) CategoryManager.instance.onBackClickIngame();
        Assert.NotSame(first, ads.interstitial);
        var loaded = ads.interstitial;
        // The stub closes an ad inside Show, and closing the old one must not replace the one now
        // loaded.
        first.Show();
        Assert.Same(loaded, ads.interstitial);
        Assert.False(Find("NoAdsOffer").activeSelf);
        CategoryManager.instance.onBackClickIngame();
        Assert.True(Find("NoAdsOffer").activeSelf);

        // With NoAds stored, fifteen clicks neither replace the interstitial nor offer ad removal.
        PlayerPrefs.SetInt("NoAds", 1);
        Start();
        first = AdManager.instance.interstitial;
        for (int i = 0; i < 15; i++) CategoryManager.instance.onBackClickIngame();
        Assert.Same(first, AdManager.instance.interstitial);
        Assert.False(Find("NoAdsOffer").activeSelf);
    }

    [Fact]
    public void RewardedVideoPaysOncePerCooldown()
    {
        Start();
        // The stub video reports Finished at once, so the 200 arrive straight away and today is
        // stored as lastVideoDay.
        AdManager.instance.requestRewardVideo();
        Assert.Equal(200, Money);
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("lastVideoDay"));
        AdManager.instance.requestRewardVideo();
        Assert.Equal(200, Money);

        // Moving the stored hour two back lets the next video pay 200 more.
        PlayerPrefs.SetInt("lastVideoHour", DateTime.Now.Hour - 2);
        AdManager.instance.requestRewardVideo();
        Assert.Equal(400, Money);
    }

    [Fact]
    public void RatingPaysFromThreeStars()
    {
        // Console output is captured to find the URL that Application.OpenURL prints.
        var output = new StringWriter();
        Console.SetOut(output);
        Start();
        var rate = Get<RateOurApp>("RateScroll");
        rate.buttons[0].sprite = rate.on;
        Find("RateScroll").SetActive(true);
        // Shown for the first time, RateOurApp wakes in this frame. All five stars must then show
        // off, the one set on included.
        PlayerLoop.Play(0);
        Assert.All(rate.buttons, b => Assert.Same(rate.off, b.sprite));
        rate.PointerClick(Pressed("2"));
        Assert.False(Find("RateScroll").activeSelf);
        Assert.Equal(0, Money);

        // No frame is needed now: the behaviour has woken, so SetActive itself calls its OnEnable.
        Find("RateScroll").SetActive(true);
        Assert.All(rate.buttons, b => Assert.Same(rate.off, b.sprite));
        // Four stars open the store page of the bandle, pay 500, store rated and disable
        // RateButton. The button stays disabled after a reload.
        rate.PointerClick(Pressed("4"));
        Assert.Contains("market://details?id=com.example.musicquiz", output.ToString());
        Assert.Equal(500, Money);
        Assert.True(PlayerPrefs.HasKey("rated"));
        Assert.False(Get<Button>("RateButton").interactable);

        Start();
        Assert.False(Get<Button>("RateButton").interactable);
    }

    [Fact]
    public void PurchasesAreDeclinedUnlessTheStorePays()
    {
        Start();
        Purchaser.instance.Buy2000gold();
        Assert.Equal(0, Money);

        UnityPurchasing.paying = true;
        Purchaser.instance.Buy2000gold();
        Assert.Equal(2000, Money);
        // The offer scroll is opened before buying. A paid BuyNoAds must close it, store NoAds and
        // hide the button.
        MessageBox.instance.removeAds();
        Purchaser.instance.BuyNoAds();
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        Assert.False(Find("NoAdsButton").activeSelf);
        Assert.False(Find("NoAdsOffer").activeSelf);

        MessageBox.instance.removeAds();
        Purchaser.instance.BuyNoAds();
        Assert.True(Find("NoAdsOffer").activeSelf);
    }

    [Fact]
    public void BannerButtonFlipsTheArrow()
    {
        Start();
        var banner = Get<BannerController>("Banner");
        // isDown is static and not reset between tests, so the flip is checked against its
        // starting value.
        bool down = BannerController.isDown;
        banner.pressAddButton();
        Assert.Equal(!down, BannerController.isDown);
        Assert.Same(down ? banner.downArrow : banner.upArrow, banner.arrow.sprite);
        banner.pressAddButton();
        Assert.Equal(down, BannerController.isDown);
        Assert.Same(down ? banner.upArrow : banner.downArrow, banner.arrow.sprite);
    }

    [Fact]
    public void SoundOffMutesMusicAndEffects()
    {
        Start();
        var sound = Get<SoundTurn>("Sound");
        sound.turn();
        PlayerLoop.Play(0);
        Assert.False(Find("Background").activeSelf);
        // Muted, TourSuccess adds no objects to the world; with sound on it adds two.
        int objects = PlayerLoop.world.Count;
        audioManager.instance.TourSuccess();
        Assert.Equal(objects, PlayerLoop.world.Count);

        sound.turn();
        PlayerLoop.Play(0);
        Assert.True(Find("Background").activeSelf);
        audioManager.instance.TourSuccess();
        Assert.Equal(objects + 2, PlayerLoop.world.Count);
    }

    [Fact]
    public void BeautyListeningDriftsTowardItsTarget()
    {
        Start();
        var screen = Find("GameplayScreen");
        var image = screen.GetComponent<Image>();
        image.color = new Color32(50, 50, 50, 77);
        screen.SetActive(true);
        PlayerLoop.Play(0);
        // After one frame each colour channel has moved by one, and alpha stays at 77.
        Assert.Equal(new Color32(51, 51, 51, 77), image.color);

        var beauty = screen.GetComponent<BeautyListening>();
        beauty.randCol = new Color32(120, 20, 51, 0);
        PlayerLoop.Play(0);
        // Toward (120, 20, 51), red rises to 52, green falls to 50 and blue, already equal, stays.
        // The target's blue is then found between 100 and 254.
        Assert.Equal(new Color32(52, 50, 51, 77), image.color);
        Assert.InRange(beauty.randCol.b, 100, 254);
    }

    [Fact]
    public void TimersShowTheBannerAndCheckTwoDays()
    {
        PlayerPrefs.SetInt("firstRegistered", DateTime.Now.DayOfYear - 2);
        Start();
        // Start played one frame, so about 1.92 s have passed and the banner is still absent.
        // After 0.1 s more, past 2 s, it appears.
        PlayerLoop.Play(1.9f);
        Assert.Null(AdManager.instance.bannerAd);
        PlayerLoop.Play(0.1f);
        Assert.NotNull(AdManager.instance.bannerAd);
        // About thirty seconds after loading, a player registered two days ago has the achievement
        // reported; with fresh prefs it is not.
        PlayerLoop.Play(28);
        Assert.True(PlayGamesPlatform.Instance.progress.ContainsKey("YOUR_ACHIEVEMENT_ID"));

        PlayerPrefs.DeleteAll();
        PlayGamesPlatform.Instance.progress.Clear();
        Start();
        PlayerLoop.Play(30);
        Assert.False(PlayGamesPlatform.Instance.progress.ContainsKey("YOUR_ACHIEVEMENT_ID"));
    }
}
