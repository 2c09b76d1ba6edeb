/*
 * Tracks big money and big gold pickups across saves and shows a short panel each time one is
 * collected. Awake creates the saved per-pickup arrays once per save, Start hides pickups already
 * collected, and each Collect call records the pickup through the save manager, then shows its
 * reward and the collected count for three seconds.
 */
using Doozy.Engine.Extensions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FenviraPickupManager : MonoBehaviour
{
    [Header("All BigMoneyPickups")]
    public GameObject[] bigMoney;

    [Header("All BigGoldPickups")]
    public GameObject[] bigGold;

    [Header("Set reward here for all BigMoneyPickups")]
    public int bigMoneyPickupsReward;

    [Header("Set reward here for all BigGoldPickups")]
    public int bigGoldPickupsReward;

    [Header("UI Collectible Panel")]
    public GameObject collectiblePanel;
    public Image iconOfObject;
    public Text numberOfEasterEggsText;
    public Text RewardText;
    public Sprite moneySprite;
    public Sprite goldSprite;


    private int activeBigMoneyPickupId;
    private int activeBigGoldPickupId;

    public static FenviraPickupManager Instance { get; set; }


    /// <summary>
    /// Both arrays are allocated and flagged once per save; a nonzero flag leaves stored values
    /// alone on later loads.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        if (SaveManager.Instance.state.bigMoneyPickupsInitialized == 0)
        {
            SaveManager.Instance.state.bigMoneyPickup = new int[bigMoney.Length];

            for (int i = 0; i < bigMoney.Length; i++)
            {
                SaveManager.Instance.state.bigMoneyPickup[i] = 0;
            }

            SaveManager.Instance.state.bigMoneyPickupsInitialized = 3;
        }


        if (SaveManager.Instance.state.bigGoldPickupsInitialized == 0)
        {
            SaveManager.Instance.state.bigGoldPickup = new int[bigGold.Length];

            for (int i = 0; i < bigGold.Length; i++)
            {
                SaveManager.Instance.state.bigGoldPickup[i] = 0;
            }

            SaveManager.Instance.state.bigGoldPickupsInitialized = 3;
        }




    }


    void Start ()
    {

        // Each pickup is active only when the save does not report it collected.
        for (int i = 0; i < bigMoney.Length; i++)
        {
            if (SaveManager.Instance.IsBigMoneyPickupCollected(i))
            {
                bigMoney[i].SetActive(false);
            }
            else
            {
                bigMoney[i].SetActive(true);
            }
        }


        for (int i = 0; i < bigGold.Length; i++)
        {
            if (SaveManager.Instance.IsBigGoldPickupCollected(i))
            {
                bigGold[i].SetActive(false);
            }
            else
            {
                bigGold[i].SetActive(true);
            }
        }


        collectiblePanel.GetComponent<Canvas>().enabled = false;

    }



    /// <summary>
    /// Id must be valid for the saved money array; the pickup objects call this with their own
    /// index.
    /// </summary>
    public void CollectBigMoneyPickup(int Id)
    {
        activeBigMoneyPickupId = Id;
        SaveManager.Instance.BigMoneyPickupCollected(bigMoneyPickupsReward, activeBigMoneyPickupId);


        RewardText.text = " + $ " + bigMoneyPickupsReward.ToString();
        RewardText.color = Color.green;
        // The total is read after the save call, so the count shows whatever that call recorded; 4
        // collected of 10 reads "4 / 10".
        numberOfEasterEggsText.text = SaveManager.Instance.state.bigMoneyCollectedTotal.ToString() + " / " + bigMoney.Length.ToString();
        iconOfObject.sprite = moneySprite;

        collectiblePanel.GetComponent<Canvas>().enabled = true;
        // The earlier pickup's hide timer is stopped, so it does not cut this display short.
        StopAllCoroutines();

        // Once the total reaches the number of money pickups, the all-collected achievement is
        // shown as well; both branches hide the panel after three seconds.
        if (SaveManager.Instance.state.bigMoneyCollectedTotal >= bigMoney.Length)
        {
            StartCoroutine(HidePickupPanel(3));
            AchievementDisplayGamePlay.Instance.ShowAchievementEasterEggsAll();
        }
        else
        {
            StartCoroutine(HidePickupPanel(3));
        }
    }




    public void CollectBigGoldPickup(int Id)
    {
        activeBigGoldPickupId = Id;
        SaveManager.Instance.BigGoldPickupCollected(bigGoldPickupsReward, activeBigGoldPickupId);


        // A reward of 25 reads " + 25 gold".
        RewardText.text = " + " + bigGoldPickupsReward.ToString() + " gold";
        RewardText.color = Color.yellow;
        numberOfEasterEggsText.text = SaveManager.Instance.state.bigGoldCollectedTotal.ToString() + " / " + bigGold.Length.ToString();
        iconOfObject.sprite = goldSprite;

        collectiblePanel.GetComponent<Canvas>().enabled = true;
        // A gold pickup right after any other pickup restarts the three-second hide from this
        // point.
        StopAllCoroutines();

        // Same all-collected check as for money, against the gold count.
        if (SaveManager.Instance.state.bigGoldCollectedTotal >= bigGold.Length)
        {
            StartCoroutine(HidePickupPanel(3));
            AchievementDisplayGamePlay.Instance.ShowAchievementEasterEggsAll();
        }
        else
        {
            StartCoroutine(HidePickupPanel(3));
        }
    }



    /// <summary>
    /// The delay uses scaled time, so the panel stays up while Time.timeScale is 0.
    /// </summary>
    private IEnumerator HidePickupPanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        collectiblePanel.GetComponent<Canvas>().enabled = false;
    }


}
