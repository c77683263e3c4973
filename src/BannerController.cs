/*
 * Toggles a banner open or closed: each press flips a static flag shared by all instances, which
 * picks the arrow sprite, and a per-instance flag that drives the Animator's "command" parameter,
 * which Start applies once at load.
 */
using UnityEngine;
using UnityEngine.UI;

public class BannerController : MonoBehaviour
{
    public static bool isDown = false;

    public bool command;
    public Image arrow;
    public Sprite downArrow;
    public Sprite upArrow;
    public void pressAddButton()
    {
        // The sprite follows the state before the flip, so going from not down to down shows the
        // up arrow.
        if (!isDown)
        {
            arrow.sprite = upArrow;
        }
        else
        {
            arrow.sprite = downArrow;
        }

        isDown = !isDown;

        command = !command;
        GetComponent<Animator>().SetBool("command", command);
        Debug.Log(isDown);
    }
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Animator>().SetBool("command", command);

    }

    // Update is called once per frame
    void Update()
    {



    }

}
