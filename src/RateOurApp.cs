/*
 * Runs a five-star rating prompt in which the buttons are named "1" to "5" and the stars up to the
 * hovered or clicked one are lit. A click on three stars or more opens the store page, saves the
 * "rated" key, grants RateCost coins through CategoryManager and PlayManager, plays a short coin
 * animation and disables the button held in but.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateOurApp : MonoBehaviour
{
    public Image[] buttons;
    public Sprite on;
    public Sprite off;
    public string bandle;
    public GameObject coinsRewardAnim;
    public Text coinsRewardnum;
    public Transform parent;
    public CategoryManager catmanagerEng;
    public Button but;
    public MessageBox message;
    // Start is called before the first frame update
    void Start()
    {
        
    }


    /// <summary>
    /// Resets all five stars to off each time the prompt is shown.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < 5; i++)
        {
            buttons[i].sprite = off;
        }
    }

     
    public void PointerEnter(Button button)
    {
        // For a button named "2", stars 0 and 1 turn on and stars 2 to 4 turn off.
        for (int i = 0; i < int.Parse(button.name); i++)
        {
            buttons[i].sprite = on;
        }
        for (int i = int.Parse(button.name); i < 5; i++)
        {
            buttons[i].sprite = off;
        }
    }


    public void PointerClick(Button button)
    {
        for (int i = 0; i < int.Parse(button.name); i++)
        {
            buttons[i].sprite = on;
        }
        for (int i = int.Parse(button.name); i < 5; i++)
        {
            buttons[i].sprite = off;
        }
        message.closeScroll();

        // A click on one or two stars only closes the prompt, without a reward.
        if (int.Parse(button.name) >= 3)
        {
            Application.OpenURL("market://details?id=" + bandle);
            PlayerPrefs.SetString("rated", "Rated");
            catmanagerEng.MoneyIncreased(catmanagerEng.RateCost);
            coinsRewardnum.text = "+" +catmanagerEng.RateCost;
            PlayManager.Instance.moneyIncreased(catmanagerEng.RateCost);
            // The clone is placed under parent and destroyed after one second.
            GameObject g = Instantiate(coinsRewardAnim, parent);
            g.active = true;
            Destroy(g, 1);
            but.interactable = false;
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
