/*
 * On start, loads a new interstitial into the static Inter that f_StartInter shows; each call
 * replaces it.
 */
using UnityEngine;
using GoogleMobileAds;

public class ManagerGoogle : MonoBehaviour
{
    public static InterstitialAd Inter;

    // Use this for initialization
    void Start()
    {
        f_InterLoad();
    }
    public static void f_InterLoad()
    {
        Inter = new InterstitialAd();
        Inter.Load();
    }
}
