/*
 * Plays one tour's clip and checks guesses against it. runTour picks musics[cat * 15 + tour]. A
 * guess matching the clip name, ignoring case, stores the tour as passed under
 * Country_CategoryID_TourID and tells PlayManager and audioManager. It then recounts the
 * category's passed tours into its score label and starts the next tour, stopping after tour 14.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public string Country = "Eng";
    public GameObject[] icons;
    public GameObject[] locked;
    public GameObject[] scores;
    public int CategoryID;
    public int TourID;
    public AudioSource music;
    // tour j of category i plays musics[i * 15 + j]
    public AudioClip[] musics;

    public void runTour(int cat, int tour)
    {
        music.clip = musics[cat * 15 + tour];
        music.Play();
    }

    // The player's guess at the music playing
    public void answer(string title)
    {
        if (!string.Equals(title, music.clip.name, StringComparison.OrdinalIgnoreCase))
            return;
        PlayerPrefs.SetString(Country + "_" + CategoryID + "_" + TourID, "passed");
        PlayManager.Instance.musicGuessed();
        audioManager.instance.TourSuccess();

        // Recounting from PlayerPrefs means a tour passed twice still counts once.
        int x = 0;
        for (int j = 0; j < 15; j++)
        {
            if (PlayerPrefs.GetString(Country + "_" + CategoryID + "_" + j) == "passed")
            {
                x++;
            }
        }
        scores[CategoryID].GetComponent<Text>().text = x + "/15";

        if (TourID < 14)
        {
            TourID++;
            runTour(CategoryID, TourID);
        }
    }
}
