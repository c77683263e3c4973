/*
 * Plays the coin and success clips together for reward moments and keeps a background object in
 * step with SoundTurn.SoundStatus every frame. Each clip plays on its own copy of the audiosource
 * template, and each copy is destroyed after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;


public class audioManager : MonoBehaviour
{
    public AudioClip coins;
    public AudioClip success;
    public GameObject audiosource;
    public GameObject background;
    public static bool musicOff;

    public static audioManager instance;

    // Use this for initialization
    void Start()
    {
        instance = this;

    }
    public void TourSuccess()
    {
        // Nothing plays while sound is off.
        if (SoundTurn.SoundStatus == false)
            return;
        GameObject temp = Instantiate(audiosource);
        temp.GetComponent<AudioSource>().clip = coins;
        temp.SetActive(true);
        temp.GetComponent<AudioSource>().Play();
        Destroy(temp, 2f);
        temp = Instantiate(audiosource);
        temp.GetComponent<AudioSource>().clip = success;
        temp.SetActive(true);
        temp.GetComponent<AudioSource>().Play();
        Destroy(temp, 2f);
    }

    // Update is called once per frame
    void Update()
    {
        if (SoundTurn.SoundStatus == false)
        {
            // Disabling the background object silences it as soon as sound is turned off.
            background.SetActive(false);
            return;
        }
        else
        {
            background.SetActive(true);

        }
    }
}
