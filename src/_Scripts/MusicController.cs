/*
 * Keeps this object's AudioSource in a static field; play and pause use it and set IsStop.
 */
using UnityEngine;

public class MusicController : MonoBehaviour 
{
    public static AudioSource Music;
    public static bool IsStop;
	// Use this for initialization
	void Start () 
    {
        Music = audio;
	}
    public void mPlay()
    {
        IsStop = false;
        Music.Play();
    }
    public void mPause()
    {
        IsStop = true;
        Music.Pause();
    }
}
