/*
 * Wraps the shared Advertisements instance for the garage menus. Start shows a bottom smart
 * banner, and each frame Update enables the two reward buttons only while a rewarded video is
 * ready. Each Show method checks availability again, then passes a callback that grants its reward
 * only if the video completed. The car unlock reads GarageManager's selection when the callback
 * runs, not when the video was requested.
 */
using UnityEngine.UI;
using UnityEngine;

public class AdManager : MonoBehaviour
{

    /// <summary>
    /// Each Awake overwrites this, so if two objects carry the component, callers reach the last
    /// one awoken.
    /// </summary>
    public static AdManager Instance { get; set; }

    // In-game buttons for rewarded video ads
    [SerializeField] private Button rewardedVideoButtonForCash;
    [SerializeField] private Button rewardedVideoButtonForGold;


    /// <summary>
    /// Each amount is passed unchanged both to SaveManager and to the notification bar.
    /// </summary>
    public int cashRewardForVideoAd;
    public int goldRewardForVideoAd;

    private void Awake()
    {
        Instance = this;
    }


    // Start is called before the first frame update
    void Start()
    {
        // show banner ad at start of game
        ShowBanner();
    }

    // Update is called once per frame
    void Update()
    {
        // Check if rewarded video ad is available to show
        if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            // Availability is polled every frame, so both buttons change together within a frame
            // of an ad becoming ready or gone.
            rewardedVideoButtonForCash.interactable = true;
            rewardedVideoButtonForGold.interactable = true;
        }
        else
        {
            rewardedVideoButtonForCash.interactable = false;
            rewardedVideoButtonForGold.interactable = false;
        }

    }

    // Banner Ad
    public void ShowBanner()
    {
        // When no banner is ready at Start, nothing retries it; only a later ShowBanner call can
        // show it.
        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
        }
    }

    public void HideBanner()
    {
        Advertisements.Instance.HideBanner();
    }


    // Rewarded video for Unlock a Car!
    public void ShowRewardedVideoToUnlockCar()
    {
        // The repeated check makes a call without a ready video do nothing, even when the button
        // was not the caller.
        if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            Advertisements.Instance.ShowRewardedVideo(VideoCompleteUnlockCar);
        }
    }

    /// <summary>
    /// A false flag, such as a skipped video, grants nothing. The index is read now, so a selection
    /// changed during the video unlocks the newly selected car.
    /// </summary>
    void VideoCompleteUnlockCar(bool completed)
    {
        if (completed)
        {
            // The car is saved as unlocked before the lock, menu and headlights are updated for
            // the same index.
            SaveManager.Instance.UnlockCar(GarageManager.Instance.selectedIndex);

            // disable lock sprite
            GarageManager.Instance.Lock.SetActive(false);

            // activate bottom menu
            GarageManager.Instance.carSelectBottomMenu.SetActive(true);

            // enable low beam headlights
            GarageManager.Instance.spawnableVehicles[GarageManager.Instance.selectedIndex].lowBeamHeadLightsOn = true;

        }
    }

    // Rewarded video for some money $$
    public void ShowRewardedVideoForCash()
    {
        if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            Advertisements.Instance.ShowRewardedVideo(VideoCompleteCash);
        }
    }

    void VideoCompleteCash(bool completed)
    {
        if (completed)
        {
            SaveManager.Instance.RewardedVideoAdCash(cashRewardForVideoAd);

            TopNotificationBarManager.Instance.ShowTopNotificationForMoney("AD", cashRewardForVideoAd);
        }
    }

    // Rewarded video for some money in gold $$
    public void ShowRewardedVideoForGold()
    {
        if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            Advertisements.Instance.ShowRewardedVideo(VideoCompleteGold);
        }
    }

    void VideoCompleteGold(bool completed)
    {
        if (completed)
        {
            SaveManager.Instance.RewardedVideoAdGold(goldRewardForVideoAd);

            TopNotificationBarManager.Instance.ShowTopNotificationAdForGold("AD", goldRewardForVideoAd);
        }
    }

    // Interstitial
    public void ShowInterstitial()
    {
        if (Advertisements.Instance.IsInterstitialAvailable())
        {
            Advertisements.Instance.ShowInterstitial(InterstitialClosed);
        }
    }
    /// <summary>
    /// The advertiser name is used only in debug output; closing an interstitial changes no game
    /// state here.
    /// </summary>
    void InterstitialClosed(string advertiser)
    {
        if (Advertisements.Instance.debug)
        {
            Debug.Log("Interstitial closed from: " + advertiser + " -> Resume Game ");
            GleyMobileAds.ScreenWriter.Write("Interstitial closed from: " + advertiser + " -> Resume Game ");
        }
    }


}
