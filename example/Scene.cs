// The engine's part: builds the game's one scene in code, as Unity would load it.
// Art and sound are blank placeholders: a Sprite or AudioClip with a name.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    static GameObject Make(string name, bool active = true)
    {
        // The constructor adds the object to PlayerLoop.world. An object made inactive here wakes
        // only when it is first shown.
        var g = new GameObject(name);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, string text, bool active = true)
    {
        var t = Make(name, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static void Load()
    {
        // Clearing lets tests load the scene again. The PlayerPrefs file, PlayerLoop.time and
        // statics such as BannerController.isDown keep their values.
        PlayerLoop.Clear();

        var game = Make("Game");
        var gc = game.AddComponent<GameController>();
        var cm = game.AddComponent<CategoryManager>();
        gc.Country = "Eng";
        cm.gameController = gc;
        // Names and costs are indexed by category, so Rock, at index 0, costs nothing and Pop, at
        // index 1, costs 500.
        cm.CatNames = new[] { "Rock", "Pop", "Jazz" };
        cm.CatCosts = new[] { 0, 500, 1000 };
        gc.icons = Enumerable.Range(1, 3).Select(i => Make("Icon" + i, false)).ToArray();
        gc.locked = Enumerable.Range(1, 3).Select(i => Make("Locked" + i)).ToArray();
        gc.scores = Enumerable.Range(1, 3).Select(i => Label("Score" + i, "0/15").gameObject).ToArray();
        // 45 clips cover 15 tours for each of the 3 categories, named Song 1 to Song 45. Category
        // 1, tour 0 takes musics[15], which is Song 16.
        gc.musics = Enumerable.Range(1, 45).Select(i => new AudioClip { name = "Song " + i }).ToArray();
        cm.categoryScreen = Make("CategoryScreen");
        // Built inactive, so its BeautyListening wakes only when the screen is first shown.
        cm.gamePlayScreen = Make("GameplayScreen", false);
        cm.gamePlayScreen.AddComponent<Image>();
        cm.gamePlayScreen.AddComponent<BeautyListening>();
        cm.noads = Make("NoAdsButton");
        cm.noads.AddComponent<Button>();
        cm.stScreen = Make("StartScreen").AddComponent<StartScreen>();

        var sounds = Make("audioManager").AddComponent<audioManager>();
        sounds.coins = new AudioClip { name = "coins" };
        sounds.success = new AudioClip { name = "success" };
        // Kept inactive, and AudioSource.Play on an inactive object prints nothing.
        sounds.audiosource = Make("AudioSource", false);
        sounds.audiosource.AddComponent<AudioSource>();
        sounds.background = Make("Background");
        // This is the source runTour plays, so deactivating Background silences the tours.
        gc.music = sounds.background.AddComponent<AudioSource>();

        var ads = Make("Ads").AddComponent<AdManager>();
        ads.gameObject.AddComponent<UnityAds>();
        cm.ads = ads;
        ads.catmanagerEng = cm;
        ads.audiomanager = sounds;
        ads.ratebutEng = Make("RateButton").AddComponent<Button>();
        ads.videobutEng = Make("VideoButton").AddComponent<Button>();
        ads.EngDailyBonus1 = Enumerable.Range(1, 7).Select(i => Label("Day" + i, "Day " + i).gameObject).ToArray();
        ads.EngDailyBonus2 = Enumerable.Range(1, 7).Select(i => Label("Day" + i + "Coins", (i * 100).ToString()).gameObject).ToArray();
        // Adds an Image to each day label and keeps the same objects, so EngDailyBonus1 and
        // EngDailyBonus3 hold the same seven GameObjects.
        ads.EngDailyBonus3 = ads.EngDailyBonus1.Select(d => d.AddComponent<Image>().gameObject).ToArray();
        ads.coinsRewardnum = Label("CoinsAnim", "", false);
        // The coin text and its animation are one inactive object, CoinsAnim, which RateOurApp
        // below shares.
        ads.coinsRewardAnim = ads.coinsRewardnum.gameObject;
        ads.parent = Make("CoinsParent").transform;

        Make("PlayManager").AddComponent<PlayManager>();
        var purchaser = Make("Purchaser").AddComponent<Purchaser>();
        purchaser.test = purchaser.gameObject;
        purchaser.test.AddComponent<Text>();

        var message = Make("MessageBox").AddComponent<MessageBox>();
        cm.message = message;
        message.catName = Label("AreYouSure", "", false);
        // The question scroll is the object holding catName's Text, so showing a category's name
        // and showing the scroll touch one object.
        message.areYouSureScroll = message.catName.gameObject;
        message.notEnoughScroll = Make("NotEnoughCoins", false);
        message.noAdsScroll = Make("NoAdsOffer", false);
        message.rateScroll = Make("RateScroll", false);

        var rate = message.rateScroll.AddComponent<RateOurApp>();
        // Five star objects named 1 to 5, each with an Image.
        rate.buttons = Enumerable.Range(1, 5).Select(i => Make(i.ToString()).AddComponent<Image>()).ToArray();
        rate.on = new Sprite { name = "star on" };
        rate.off = new Sprite { name = "star off" };
        rate.bandle = "com.example.musicquiz";
        rate.coinsRewardAnim = ads.coinsRewardAnim;
        rate.coinsRewardnum = ads.coinsRewardnum;
        rate.parent = ads.parent;
        rate.catmanagerEng = cm;
        rate.but = ads.ratebutEng;
        rate.message = message;

        var banner = Make("Banner").AddComponent<BannerController>();
        banner.gameObject.AddComponent<Animator>();
        banner.downArrow = new Sprite { name = "arrow down" };
        banner.upArrow = new Sprite { name = "arrow up" };
        banner.arrow = banner.gameObject.AddComponent<Image>();
        // isDown is static, so the arrow follows the value left by earlier loads in the same
        // process.
        banner.arrow.sprite = BannerController.isDown ? banner.upArrow : banner.downArrow;

        Make("Sound").AddComponent<SoundTurn>();
    }
}
