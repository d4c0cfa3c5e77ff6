// Stand-in for the AdMob ad service: no network; it says once what each call would do.
using System;
using UnityEngine;

public class Admob : MonoBehaviour
{
    private bool m_bInterstitialShown;

    private bool m_bBannerDestroyed;

    public void ShowInterstitialAd()
    {
        if (!m_bInterstitialShown)
            Console.WriteLine("ad: an interstitial ad would show");
        m_bInterstitialShown = true;
    }

    public void DestroyBannerAds()
    {
        if (!m_bBannerDestroyed)
            Console.WriteLine("ad: the banner is gone");
        m_bBannerDestroyed = true;
    }
}
