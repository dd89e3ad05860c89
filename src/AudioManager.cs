/*
 * Holds AudioSource references set in the scene. Other scripts find this component with
 * FindObjectOfType<AudioManager>() and play these sources directly, such as a random entry of Fail
 * on death and Swipe on button presses.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public AudioSource[] ColSound;
    public AudioSource[] Fail;


    public AudioSource AirStrike;
    public AudioSource AirStrikeLong;
    public AudioSource AirStrikeShort;

    public AudioSource BallFall;
    public AudioSource BallAirFall;
    public AudioSource CompSound;
    public AudioSource Tap;
    public AudioSource Swipe;
    public AudioSource CompSound1;
    public AudioSource PowerUp;
    public AudioSource Spring;
    public AudioSource ButtonTap;
    public AudioSource Success;
    /// <summary>
    /// Flips the global AudioListener.pause flag, so each call switches all audio between paused
    /// and playing.
    /// </summary>
    public static void StopMusic()
    {
        if (AudioListener.pause)
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;

        }


    }

}
