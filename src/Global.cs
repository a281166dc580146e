using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The state every scene's scripts share: the screen, the open level and the ads.
/// </summary>
public static class Global
{
    public static int W { get { return Screen.width; } }
    public static int H { get { return Screen.height; } }

    // The open level: its category (Nature, Emotions, Cities, Countries, Science, Technics, Other)
    // and its number in that category, from 1.
    public static string NameCategory;
    public static int NumberLevel;

    // 0 shows banner ads, anything else interstitials.
    public static int BorI;
    public static BannerView bannerView = new BannerView();
    public static InterstitialAd interAd = new InterstitialAd();
    // When an interstitial last showed.
    public static DateTime countdownInter;
}
