// Stand-in for the Google Mobile Ads plug-in's interstitial ad, which is not rebuilt here:
// a load gets a placeholder ad, a show prints a line. The counts are for the host.
using System;

namespace GoogleMobileAds
{
    public class InterstitialAd
    {
        public static int Loaded, Shown;

        public void Load()
        {
            Loaded++;
            Console.WriteLine("ad: placeholder interstitial loaded");
        }

        public void Show()
        {
            Shown++;
            Console.WriteLine("ad: placeholder interstitial shown");
        }
    }
}
