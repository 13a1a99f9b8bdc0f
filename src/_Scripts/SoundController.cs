/*
 * Keeps this object's AudioSource in a static field; Volume reads and writes its volume, and the
 * methods play or pause it.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    public static AudioSource Sound;

    public float Volume
    {
        get { return Sound.volume; }
        set { Sound.volume = value; }
    }

    // Use this for initialization
    void Start () 
    {
        Sound = audio;
	}
    public void mPlay()
    {
        Sound.Play();
    }
    public void mPause()
    {
        Sound.Pause();
    }
}
