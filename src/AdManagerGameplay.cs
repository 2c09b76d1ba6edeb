/*
 * Handles ads in the gameplay scene, offering one cash reward video plus interstitials. Update
 * keeps the single button interactable only while a rewarded video is ready.
 */
using UnityEngine.UI;
using UnityEngine;


public class AdManagerGameplay : MonoBehaviour
{
    // singleton
    public static AdManagerGameplay Instance { get; set; }

    // In-game buttons for rewarded video ads
    [SerializeField] private Button rewardedVideoButtonForCash;

    /// <summary>
    /// Private, so it is set only in the inspector.
    /// </summary>
    [SerializeField] int cashRewardForVideoAd;

    private void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // Check if rewarded video ad is available to show
        if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            rewardedVideoButtonForCash.interactable = true;
        }
        else
        {
            rewardedVideoButtonForCash.interactable = false;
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

    /// <summary>
    /// A completed video credits SaveManager first and only then refreshes the dashboard, so the
    /// shown total includes the reward.
    /// </summary>
    void VideoCompleteCash(bool completed)
    {
        if (completed)
        {
            SaveManager.Instance.RewardedVideoAdCash(cashRewardForVideoAd);

            UIDashboardInputs.Instance.UpdateMoneyText();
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
    /// Does nothing unless debug output is turned on.
    /// </summary>
    void InterstitialClosed(string advertiser)
    {
        if (Advertisements.Instance.debug)
        {
            GleyMobileAds.ScreenWriter.Write("Interstitial closed from: " + advertiser + " -> Resume Game ");
        }
    }
}
