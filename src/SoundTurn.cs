/*
 * Holds the static sound switch, shared by every instance, that the sound button flips.
 */
using UnityEngine;

public class SoundTurn : MonoBehaviour
{
    public static bool SoundStatus = true;

    // The sound button
    public void turn()
    {
        SoundStatus = !SoundStatus;
    }
}
