/*
 * Shows and hides the dialog scrolls. areyousure stores the category and shows its name, and yes
 * opens that category through CategoryManager.instance, then closes every scroll.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it stays null until the scene's first frame has run.
    /// </summary>
    public static MessageBox instance;
    public GameObject areYouSureScroll;
    public Text catName;
    public GameObject notEnoughScroll;
    public GameObject noAdsScroll;
    public GameObject rateScroll;
    /// <summary>
    /// Starts at 0, so yes without a prior areyousure opens category 0.
    /// </summary>
    int cat;

    void Start()
    {
        instance = this;
    }

    // Asks whether to open the category
    public void areyousure(int cat, string name)
    {
        this.cat = cat;
        catName.text = name;
        areYouSureScroll.SetActive(true);
    }

    public void yes()
    {
        CategoryManager.instance.CategoryOpen(cat);
        closeScroll();
    }

    // Not enough coins
    public void catIsClosed()
    {
        notEnoughScroll.SetActive(true);
    }

    public void removeAds()
    {
        noAdsScroll.SetActive(true);
    }

    public void closeScroll()
    {
        areYouSureScroll.SetActive(false);
        notEnoughScroll.SetActive(false);
        noAdsScroll.SetActive(false);
        rateScroll.SetActive(false);
    }
}
