// Stand-in for the Android native plugin: AdMob banners and interstitials, nothing is really shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { BANNER }

public class GoogleMobileAdBanner
{
    public TextAnchor anchor;
    public GADBannerSize size;
    public bool ShowOnLoad = true;
    public bool IsShown { get; private set; }
    public void Show() { IsShown = true; }
    public void Hide() { IsShown = false; }
}

public class AndroidAdMobController
{
    public string bannerUnitId, interstitialUnitId;
    public readonly List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();
    public bool interstitialLoaded;
    public int interstitialsShown;
    public event Action OnInterstitialClosed;

    public void Init(string bannerUnitId) { this.bannerUnitId = bannerUnitId; }
    public void SetInterstisialsUnitID(string id) { interstitialUnitId = id; }
    public void StartInterstitialAd() { }
    /// <summary>
    /// Here loading succeeds at once and never fails, unlike a real ad request, which completes
    /// later over the network and can fail.
    /// </summary>
    public void LoadInterstitialAd() { interstitialLoaded = true; }

    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded) return;
        interstitialsShown++;
        interstitialLoaded = false;
        OnInterstitialClosed?.Invoke();
    }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var b = new GoogleMobileAdBanner { anchor = anchor, size = size };
        banners.Add(b);
        return b;
    }
}

public static class AndroidAdMob
{
    public static AndroidAdMobController Client => SA_Singleton<AndroidAdMobController>.Instance;
}
