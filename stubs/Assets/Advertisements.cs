// Replacement for the mobile ads asset (Advertisements, GleyMobileAds), an ad service: a plain stand-in written from
// its callers in src/. Once initialised a banner, an interstitial and a rewarded video are ready (banner and
// interstitial no longer after RemoveAds(true)); a video always completes. Consent and removal are kept in PlayerPrefs.
using UnityEngine;
using UnityEngine.Events;

public enum BannerPosition { TOP, BOTTOM }
public enum BannerType { Banner, SmartBanner }

public class Advertisements : MonoBehaviour
{
    static Advertisements instance;
    public static Advertisements Instance
    {
        get
        {
            if (!instance)
            {
                instance = new GameObject("Advertisements").AddComponent<Advertisements>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public bool debug;
    public bool initialized;
    public bool bannerShown;

    public void Initialize() { initialized = true; }
    public void SetUserConsent(bool accept) { PlayerPrefs.SetInt("AdsUserConsent", accept ? 1 : 0); }
    public bool UserConsentWasSet() { return PlayerPrefs.HasKey("AdsUserConsent"); }
    public void RemoveAds(bool remove) { PlayerPrefs.SetInt("AdsRemoved", remove ? 1 : 0); }

    public bool IsBannerAvailable() { return initialized && PlayerPrefs.GetInt("AdsRemoved") == 0; }
    public bool IsInterstitialAvailable() { return IsBannerAvailable(); }
    public bool IsRewardVideoAvailable() { return initialized; }

    public void ShowBanner(BannerPosition position, BannerType type)
    {
        bannerShown = IsBannerAvailable();
        Debug.Log("Banner shown: " + bannerShown);
    }

    public void HideBanner() { bannerShown = false; }

    public void ShowInterstitial(UnityAction<string> InterstitialClosed)
    {
        Debug.Log("Interstitial shown");
        InterstitialClosed("Stand-in advertiser");
    }

    public void ShowRewardedVideo(UnityAction<bool> CompleteMethod)
    {
        Debug.Log("Rewarded video shown");
        CompleteMethod(true);
    }
}

namespace GleyMobileAds
{
    public static class ScreenWriter
    {
        public static void Write(object message) { Debug.Log(message); }
    }
}
