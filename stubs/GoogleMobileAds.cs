// Stand-in for the Google Mobile Ads Unity plugin (an ad service, not rebuilt here): it shows no ads,
// it only prints what it would show or hide.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public void Show()
        {
            Console.WriteLine("[ad] banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("[ad] banner hidden");
        }
    }

    public class InterstitialAd
    {
        // An ad is always loaded.
        public bool IsLoaded()
        {
            return true;
        }

        public void Show()
        {
            Console.WriteLine("[ad] interstitial shown");
        }
    }
}
