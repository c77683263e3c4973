/*
 * Tracks which categories are unlocked and the coin balance, all in PlayerPrefs under keys
 * prefixed by the GameController's Country: "<country>_money" for coins, "<country>_<i>" set to
 * "opened" for unlocked categories and "<country>_<i>_<j>" set to "passed" for cleared tours.
 * Start rebuilds the icons, lock overlays and progress labels from those keys. OnClicked either
 * enters an opened category through GameController.runTour or, when the balance covers CatCosts,
 * asks MessageBox to confirm the unlock. Each click and back press goes through increaseClicks, so
 * an interstitial ad is shown every fifth one.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryManager : MonoBehaviour {


    /// <summary>
    /// Static flag; it is cleared here when a category is entered.
    /// </summary>
    public static bool isInCategory ;
    public int[] CatCosts;
    public string[] CatNames;
    public GameObject categoryScreen;
    public GameObject gamePlayScreen;
    public MessageBox message;
    public StartScreen stScreen;
    public GameController gameController;
    public AdManager ads;
    int clicks;
    public int VideoRewardCost = 200;
    public int RateCost = 500;

	public static CategoryManager instance;

	public GameObject noads;

        
    public void increaseClicks()
    {
        clicks++;
        // Clicks 1 to 4 show nothing; the fifth shows the ad and resets the count to 0.
        if(clicks%5==0)
        {
            ads.showInterstial();
            clicks = 0;
        }
    }
    public void onBackClickIngame()
    {
        increaseClicks();
        gamePlayScreen.active = false;
        categoryScreen.active = true;
    }

    // Use this for initialization
    void Start () {

		instance = this;
		if (PlayerPrefs.HasKey ("NoAds")  &&PlayerPrefs.GetInt("NoAds")==1) {
			noads.active = false;
		}

        // Country comes from the GameController on this same object, while icons, locked and
        // scores are read through the gameController field.
        string country= GetComponent<GameController>().Country;
        for (int i =0;i< gameController.icons.Length;i++)
        {
            if(PlayerPrefs.GetString(country + "_" +i)=="opened")
            {
                gameController.icons[i].active = true;
                gameController.locked[i].active = false;
                
                int x = 0;
                // Each category has 15 tours; only tours whose key exists and equals "passed" are
                // counted.
                for (int j = 0; j < 15; j++)
                {
                    if (PlayerPrefs.HasKey(country + "_" + i + "_" + j) && PlayerPrefs.GetString(country + "_" + i + "_" + j) == "passed")
                    {
                        x++;
                    }
                }
                // For example, 7 passed tours give the label "7/15".
                gameController.scores[i].GetComponent<Text>().text = x + "/15";
            }
        }




    }

    /// <summary>
    /// Subtracts CatCosts[cat] without checking the balance; the affordability check happens in
    /// OnClicked before the confirmation prompt.
    /// </summary>
    public void CategoryOpen(int cat)
    {
        string country = GetComponent<GameController>().Country;
        PlayerPrefs.SetString(country + "_" + cat, "opened");
        gameController.icons[cat].active = true;
        gameController.locked[cat].active = false;
        PlayerPrefs.SetInt(country + "_money", PlayerPrefs.GetInt(country + "_money") - CatCosts[cat]);
        PlayManager.Instance.categoryOpened();
    }

    public void MoneyIncreased(int cost)
    {
        string country = GetComponent<GameController>().Country;
        PlayerPrefs.SetInt(country + "_money", PlayerPrefs.GetInt(country + "_money") +cost);
    }
    public void MoneyDecreased(int cost)
    {
        string country = GetComponent<GameController>().Country;
        PlayerPrefs.SetInt(country + "_money", PlayerPrefs.GetInt(country + "_money")-cost);
    }


    public void OnClicked(Button button)
    {
        increaseClicks();
        string country = GetComponent<GameController>().Country;
        // Button names are one-based, so a button named "3" refers to category index 2 and to
        // CatCosts[2] and CatNames[2].
        if (PlayerPrefs.HasKey(country+"_" + (int.Parse(button.name) - 1)) && PlayerPrefs.GetString(country + "_" + (int.Parse(button.name) - 1)) == "opened")
        {
            gamePlayScreen.active = true;
            categoryScreen.active = false;
            isInCategory = false;
            GetComponent<GameController>().CategoryID = int.Parse(button.name) - 1;
            GetComponent<GameController>().TourID = 0;
            // Entering a category always starts at tour 0.
            GetComponent<GameController>().runTour(int.Parse(button.name) - 1, 0);
        }
        else
        {
            Debug.Log(PlayerPrefs.GetInt(country + "_money") + " " + CatCosts[int.Parse(button.name) - 1]);
            // With 1200 coins and a cost of 1000 the confirmation is shown; with 900 the
            // closed-category message is shown instead.
            if(PlayerPrefs.GetInt(country + "_money") >=CatCosts[int.Parse(button.name) - 1])
                message.areyousure(int.Parse(button.name) - 1,CatNames[int.Parse(button.name) - 1]);
            else
                message.catIsClosed();
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
