/*
 * Shows a reward banner at the top of the screen. The two Show methods choose money or gold icons
 * and set the message and icon sprite by reward type. They then activate the panel and restart the
 * hide timer. HideAfter waits hidePanelAfterDelay seconds, plays the out transition and
 * deactivates the panel one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BeautifulTransitions.Scripts.Transitions;
using UnityEngine.UI;

public class TopNotificationBarManager : MonoBehaviour 
{
	[Header ("Parent UI")]	
    public GameObject TopRewardNotification;

    [Header ("Icons 1")]	
	public Image ActionIcon;	// Icon that is displayed from which action it was rewarded

	/// <summary>
	/// Indexed by reward type: 0 for "AD", 1 for "GIFT" and 2 for "IAP", so at least three sprites
	/// are needed.
	/// </summary>
	public Sprite[] icon;

    public GameObject RewardMoneyIcon_1;
    public GameObject RewardGoldIcon_1;

    [Header ("UI Texts")]
	public Text ReceivedForWatchingText;
    public Text AmountText;
	
    [Header ("Icons 2")]	
	public GameObject RewardMoneyIcon_2;
    public GameObject RewardGoldIcon_2;

    public float hidePanelAfterDelay;

	public static TopNotificationBarManager Instance{ get; set;}

	void Awake()
	{
		Instance = this;
		// The panel starts hidden, before any Start can show it. Each Show call activates it and
		// schedules its hide.
		TopRewardNotification.SetActive(false);
	}
	
	public void ShowTopNotificationForMoney(string rewardType, int amount)
	{
		RewardMoneyIcon_1.SetActive(true);
		RewardGoldIcon_1.SetActive(false);
			
		// For "AD" the amount argument is ignored and the ad manager's cash reward is shown
		// instead. An unknown type keeps the previous text and icon.
		if(rewardType == "AD")
		{
			ReceivedForWatchingText.text = "Received for watching video ad: ";
			AmountText.text = AdManager.Instance.cashRewardForVideoAd.ToString("###,###,###,###");
			ActionIcon.sprite = icon[0];
		}
		else if(rewardType == "GIFT")
		{
            ReceivedForWatchingText.text = "Received for subscribing to us: ";
			// Every digit in this format is optional, so 2000 becomes "2,000" with the current
			// culture's group separator, and 0 becomes an empty string.
			AmountText.text = amount.ToString("###,###,###,###");
			ActionIcon.sprite = icon[1];
		}
		else if(rewardType == "IAP")
		{
            ReceivedForWatchingText.text = "Received for buying IAP: ";
			AmountText.text = amount.ToString("###,###,###,###");
			ActionIcon.sprite = icon[2];
		}

		RewardMoneyIcon_2.SetActive(true);
		RewardGoldIcon_2.SetActive(false);

		TopRewardNotification.SetActive(true);

		// A newer banner stops the earlier hide timer, so it is shown for the whole delay.
		StopAllCoroutines();
		StartCoroutine(HideAfter(hidePanelAfterDelay));
	}
	
	public void ShowTopNotificationAdForGold(string rewardType, int amount)
	{
		RewardMoneyIcon_1.SetActive(false);
		RewardGoldIcon_1.SetActive(true);
			
		if(rewardType == "AD")
		{
            ReceivedForWatchingText.text = "Received for watching video ad: ";
			AmountText.text = AdManager.Instance.goldRewardForVideoAd.ToString("###,###,###,###");
			ActionIcon.sprite = icon[0];
		}
		else if(rewardType == "GIFT")
		{
            ReceivedForWatchingText.text = "Received for subscribing with us: ";
			AmountText.text = amount.ToString("###,###,###,###");
			ActionIcon.sprite = icon[1];
		}
		else if(rewardType == "IAP")
		{
            ReceivedForWatchingText.text = "Received for buying IAP: ";
			AmountText.text = amount.ToString("###,###,###,###");
			ActionIcon.sprite = icon[2];
		}

		RewardMoneyIcon_2.SetActive(false);
		RewardGoldIcon_2.SetActive(true);

		TopRewardNotification.SetActive(true);

		// Both Show methods share one coroutine set, so a gold banner also cancels a pending hide
		// of a money banner.
		StopAllCoroutines();
		StartCoroutine(HideAfter(hidePanelAfterDelay));
	}
	
	IEnumerator HideAfter(float delay) 
	{
		yield return new WaitForSeconds(delay);

		TransitionHelper.TransitionOut(TopRewardNotification);

		// Leaves one second for the out transition to play before the panel is deactivated.
		yield return new WaitForSeconds(1f);

		TopRewardNotification.SetActive(false);
		
	}
}
