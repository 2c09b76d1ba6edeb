/*
 * Runs three achievement tracks: money bags, speed traps and total distance. Each track has six
 * tiered entries whose locks, reward text and checkmarks come from the shared SaveManager state.
 * Awake publishes the singleton and, when achievementsInitialized is 0, allocates the per-entry
 * claim arrays and sets that flag to 3. Start runs only when firstLevelRun is 3: it unlocks tiers
 * from the saved progress counters, writes each entry's reward text and shows checkmarks. In every
 * claim array the value 3 means claimed; the GetReward methods add the money, store 3, save, and
 * refresh the entry and the garage money display.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsManager : MonoBehaviour
{
    [Header("Achievements Panel")]
    public GameObject achievementsPanel;
 
    [Header("Money Bags Achievements")]
    [Header("====================================================")]
    public GameObject[] moneyBagsAchievements;
    
    [Header("Money Reward")]
    public int[] moneyBagsAchievementsRewards;

    [Header("Text 1x 5x")]
    public Text[] TextSmallMB;
    
    [Header("Reward Text")]
    public Text[] RewardTextMB;
    
    [Header("CheckMarks")]
    public GameObject[] MBCheckmarks;
    
    [Header("Locks")]
    public GameObject[] MBLocks; 
    
    [Header("Speed Traps Achievements")]
    [Header("====================================================")]
    public GameObject[] speedTrapsAchievements;
    
    [Header("Money Reward")]
    public int[] speedTrapsAchievementsRewards;

    [Header("Text 1x 5x")]
    public Text[] TextSmallST;
    
    [Header("Reward Text")]
    public Text[] RewardTextST;
    
    [Header("CheckMarks")]
    public GameObject[] STCheckmarks;
    
    [Header("Locks")]
    public GameObject[] STLocks; 
    
    [Header("Total Drive Achievements")]
    [Header("====================================================")]
    public GameObject[] totalDriveAchievements;
    
    [Header("Money Reward")]
    public int[] totalDriveAchievementsRewards;

    [Header("Text 1x 5x")]
    public Text[] TextSmallTD;
    
    [Header("Reward Text")]
    public Text[] RewardTextTD;
    
    [Header("CheckMarks")]
    public GameObject[] TDCheckmarks;
    
    [Header("Locks")]
    public GameObject[] TDLocks;

    [Header("Exclamation mark on Achievement button")] 
    public bool isNewAchievementReady;

    /// <summary>
    /// Optional: every use here is guarded by a null check, so it may be left unassigned.
    /// </summary>
    public GameObject exclamationMark;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance; reads made before any
    /// Awake see null.
    /// </summary>
    public static AchievementsManager Instance { get; set; }

    void Awake()
    {
        Instance = this;
        
        // A value of 0 marks state that has never had claim arrays. After this block the flag
        // holds 3, so the allocation runs only once for as long as that value is kept.
        if (SaveManager.Instance.state.achievementsInitialized == 0)
        {
            // Fresh int arrays sized from the inspector arrays; each slot starts at 0, which
            // counts as unclaimed because only 3 means claimed.
            SaveManager.Instance.state.mbAchieveReward = new int[moneyBagsAchievements.Length];
            SaveManager.Instance.state.stAchieveReward = new int[speedTrapsAchievements.Length];
            SaveManager.Instance.state.tdAchieveReward = new int[totalDriveAchievements.Length];

            for (int i = 0; i < moneyBagsAchievements.Length; i++)
            {
                SaveManager.Instance.state.mbAchieveReward[i] = 0;
                SaveManager.Instance.state.stAchieveReward[i] = 0;
                SaveManager.Instance.state.tdAchieveReward[i] = 0;
            }

            // Unity's bool conversion of a GameObject is false for an unassigned reference, so the
            // hide is skipped when none is set.
            if (exclamationMark)
            {
                exclamationMark.SetActive(false);
            }
            
            SaveManager.Instance.state.achievementsInitialized = 3;
            Debug.Log("achievementsInitialized = 3");
        }
    }

    void Start()
    {
        // Nothing here runs unless firstLevelRun equals exactly 3; otherwise locks, texts and
        // checkmarks keep whatever state the scene gave them.
        if (SaveManager.Instance.state.firstLevelRun == 3)
        {
            // Locks are set from the progress counters first, then texts and checkmarks from the
            // claim arrays. The two halves read different state, so neither depends on the other's
            // result.
            CheckMBAchievements();
            CheckSTAchievements();
            CheckTDAchievements();

            SetStartTextMB();
            SetStartTextST();
            SetStartTextTD();

            Debug.Log("Achievements CHecks completed - Start Function");
        
            // One index bounded by MBCheckmarks.Length walks all three groups, so the speed-trap
            // and distance checkmark and claim arrays are also read up to that length. An entry is
            // checked only when its saved value is exactly 3.
            for (int i = 0; i < MBCheckmarks.Length; i++)
            {
                //Money Bags Check
                if (SaveManager.Instance.state.mbAchieveReward[i] == 3)
                {
                    MBCheckmarks[i].SetActive(true);
                }
                else
                {
                    MBCheckmarks[i].SetActive(false);
                }

                //SpeedTraps Check
                if (SaveManager.Instance.state.stAchieveReward[i] == 3)
                {
                    STCheckmarks[i].SetActive(true);
                }
                else
                {
                    STCheckmarks[i].SetActive(false);
                }

                //Total Distance Check
                if (SaveManager.Instance.state.tdAchieveReward[i] == 3)
                {
                    TDCheckmarks[i].SetActive(true);
                }
                else
                {
                    TDCheckmarks[i].SetActive(false);
                }
            }
        }
    }

    public void CheckMBAchievements()
    {
        // Tier stays 0 when no branch matches. That covers a total of 0 or below, and it shows
        // every lock.
        int tier = 0;

        // The full-collection test comes first, so reaching bigMoneyPickup.Length gives tier 6
        // whatever the fixed thresholds say. Otherwise tiers follow 1, 5, 10, 20 and 25 collected;
        // for example, 12 collected falls in the 10 to 19 branch and gives tier 3.
        if (SaveManager.Instance.state.bigMoneyCollectedTotal >= SaveManager.Instance.state.bigMoneyPickup.Length)
        {
            tier = 6;
        }
        else if (SaveManager.Instance.state.bigMoneyCollectedTotal >= 25 && SaveManager.Instance.state.bigMoneyCollectedTotal < SaveManager.Instance.state.bigMoneyPickup.Length)
        {
            tier = 5;
        }
        else if (SaveManager.Instance.state.bigMoneyCollectedTotal >= 20 && SaveManager.Instance.state.bigMoneyCollectedTotal < 25)
        {
            tier = 4;
        }
        else if (SaveManager.Instance.state.bigMoneyCollectedTotal >= 10 && SaveManager.Instance.state.bigMoneyCollectedTotal < 20)
        {
            tier = 3;
        }
        else if (SaveManager.Instance.state.bigMoneyCollectedTotal >= 5 && SaveManager.Instance.state.bigMoneyCollectedTotal < 10)
        {
            tier = 2;
        }
        else if (SaveManager.Instance.state.bigMoneyCollectedTotal >= 1 && SaveManager.Instance.state.bigMoneyCollectedTotal < 5)
        {
            tier = 1;
        }

        // Tier N hides locks 0 to N-1 and shows the rest; with tier 3, locks 0, 1 and 2 are hidden
        // and locks 3, 4 and 5 stay visible. Every case sets all six, so calling this again after
        // progress changes fully redraws the locks.
        switch (tier)
        {
            case 6:
                MBLocks[0].SetActive(false);
                MBLocks[1].SetActive(false);
                MBLocks[2].SetActive(false);
                MBLocks[3].SetActive(false);
                MBLocks[4].SetActive(false);
                MBLocks[5].SetActive(false);
                break;
            case 5:
                MBLocks[0].SetActive(false);
                MBLocks[1].SetActive(false);
                MBLocks[2].SetActive(false);
                MBLocks[3].SetActive(false);
                MBLocks[4].SetActive(false);
                MBLocks[5].SetActive(true);
                break;
            case 4:
                MBLocks[0].SetActive(false);
                MBLocks[1].SetActive(false);
                MBLocks[2].SetActive(false);
                MBLocks[3].SetActive(false);
                MBLocks[4].SetActive(true);
                MBLocks[5].SetActive(true);
                break;
            
            case 3:
                MBLocks[0].SetActive(false);
                MBLocks[1].SetActive(false);
                MBLocks[2].SetActive(false);
                MBLocks[3].SetActive(true);
                MBLocks[4].SetActive(true);
                MBLocks[5].SetActive(true);
                break;
            
            case 2:
                MBLocks[0].SetActive(false);
                MBLocks[1].SetActive(false);
                MBLocks[2].SetActive(true);
                MBLocks[3].SetActive(true);
                MBLocks[4].SetActive(true);
                MBLocks[5].SetActive(true);
                break;
            
            case 1:
                MBLocks[0].SetActive(false);
                MBLocks[1].SetActive(true);
                MBLocks[2].SetActive(true);
                MBLocks[3].SetActive(true);
                MBLocks[4].SetActive(true);
                MBLocks[5].SetActive(true);
                break;
            
            default:
                MBLocks[0].SetActive(true);
                MBLocks[1].SetActive(true);
                MBLocks[2].SetActive(true);
                MBLocks[3].SetActive(true);
                MBLocks[4].SetActive(true);
                MBLocks[5].SetActive(true);
                break;
        }
    }
    
    public void CheckSTAchievements()
    {
        int tier = 0;

        // Same ordering as the money-bag check: completing speedTrapChallenge.Length traps gives
        // tier 6 first, then 25, 20, 10, 5 and 1 give tiers 5 down to 1. With 7 completed, the 5
        // to 9 branch gives tier 2.
        if (SaveManager.Instance.state.speedTrapsCompletedTotal >= SaveManager.Instance.state.speedTrapChallenge.Length)
        {
            tier = 6;
        }
        else if (SaveManager.Instance.state.speedTrapsCompletedTotal >= 25 && SaveManager.Instance.state.speedTrapsCompletedTotal < SaveManager.Instance.state.speedTrapChallenge.Length)
        {
            tier = 5;
        }
        else if (SaveManager.Instance.state.speedTrapsCompletedTotal >= 20 && SaveManager.Instance.state.speedTrapsCompletedTotal < 25)
        {
            tier = 4;
        }
        else if (SaveManager.Instance.state.speedTrapsCompletedTotal >= 10 && SaveManager.Instance.state.speedTrapsCompletedTotal < 20)
        {
            tier = 3;
        }
        else if (SaveManager.Instance.state.speedTrapsCompletedTotal >= 5 && SaveManager.Instance.state.speedTrapsCompletedTotal < 10)
        {
            tier = 2;
        }
        else if (SaveManager.Instance.state.speedTrapsCompletedTotal >= 1 && SaveManager.Instance.state.speedTrapsCompletedTotal < 5)
        {
            tier = 1;
        }

        // Tier 2 here hides locks 0 and 1 and shows locks 2 to 5; tier 0 shows all six.
        switch (tier)
        {
            case 6:
                STLocks[0].SetActive(false);
                STLocks[1].SetActive(false);
                STLocks[2].SetActive(false);
                STLocks[3].SetActive(false);
                STLocks[4].SetActive(false);
                STLocks[5].SetActive(false);
                break;
            case 5:
                STLocks[0].SetActive(false);
                STLocks[1].SetActive(false);
                STLocks[2].SetActive(false);
                STLocks[3].SetActive(false);
                STLocks[4].SetActive(false);
                STLocks[5].SetActive(true);
                break;
            case 4:
                STLocks[0].SetActive(false);
                STLocks[1].SetActive(false);
                STLocks[2].SetActive(false);
                STLocks[3].SetActive(false);
                STLocks[4].SetActive(true);
                STLocks[5].SetActive(true);
                break;
            
            case 3:
                STLocks[0].SetActive(false);
                STLocks[1].SetActive(false);
                STLocks[2].SetActive(false);
                STLocks[3].SetActive(true);
                STLocks[4].SetActive(true);
                STLocks[5].SetActive(true);
                break;
            
            case 2:
                STLocks[0].SetActive(false);
                STLocks[1].SetActive(false);
                STLocks[2].SetActive(true);
                STLocks[3].SetActive(true);
                STLocks[4].SetActive(true);
                STLocks[5].SetActive(true);
                break;
            
            case 1:
                STLocks[0].SetActive(false);
                STLocks[1].SetActive(true);
                STLocks[2].SetActive(true);
                STLocks[3].SetActive(true);
                STLocks[4].SetActive(true);
                STLocks[5].SetActive(true);
                break;
            
            default:
                STLocks[0].SetActive(true);
                STLocks[1].SetActive(true);
                STLocks[2].SetActive(true);
                STLocks[3].SetActive(true);
                STLocks[4].SetActive(true);
                STLocks[5].SetActive(true);
                break;
        }
    }
    
    public void CheckTDAchievements()
    {
        int tier = 0;

        // Distance is compared after dividing by 1000, so thresholds of 1, 50, 100, 200, 500 and
        // 1000 mean raw totals from 1000 up to 1,000,000. For example, a saved 120000 gives 120,
        // which lands in the 100 to 199 branch and tier 3; anything under 1000 raw leaves tier 0.
        if (SaveManager.Instance.state.distanceTravelled / 1000f >= 1000f)
        {
            tier = 6;
        }
        else if ((SaveManager.Instance.state.distanceTravelled / 1000f >= 500f) && 
                    (SaveManager.Instance.state.distanceTravelled / 1000f < 1000f))
        {
            tier = 5;
        }
        else if ((SaveManager.Instance.state.distanceTravelled / 1000f >= 200f) && 
                 (SaveManager.Instance.state.distanceTravelled / 1000f < 500f))
        {
            tier = 4;
        }
        else if ((SaveManager.Instance.state.distanceTravelled / 1000f >= 100f) && 
                 (SaveManager.Instance.state.distanceTravelled / 1000f < 200f))
        {
            tier = 3;
        }
        else if ((SaveManager.Instance.state.distanceTravelled / 1000f >= 50f) && 
                 (SaveManager.Instance.state.distanceTravelled / 1000f < 100f))
        {
            tier = 2;
        }
        else if ((SaveManager.Instance.state.distanceTravelled / 1000f >= 1f) && 
                 (SaveManager.Instance.state.distanceTravelled / 1000f < 50f))
        {
            tier = 1;
        }

        // Same lock pattern as the other tracks: tier N unlocks the first N entries of TDLocks.
        switch (tier)
        {
            case 6:
                TDLocks[0].SetActive(false);
                TDLocks[1].SetActive(false);
                TDLocks[2].SetActive(false);
                TDLocks[3].SetActive(false);
                TDLocks[4].SetActive(false);
                TDLocks[5].SetActive(false);
                break;
            case 5:
                TDLocks[0].SetActive(false);
                TDLocks[1].SetActive(false);
                TDLocks[2].SetActive(false);
                TDLocks[3].SetActive(false);
                TDLocks[4].SetActive(false);
                TDLocks[5].SetActive(true);
                break;
            case 4:
                TDLocks[0].SetActive(false);
                TDLocks[1].SetActive(false);
                TDLocks[2].SetActive(false);
                TDLocks[3].SetActive(false);
                TDLocks[4].SetActive(true);
                TDLocks[5].SetActive(true);
                break;
            
            case 3:
                TDLocks[0].SetActive(false);
                TDLocks[1].SetActive(false);
                TDLocks[2].SetActive(false);
                TDLocks[3].SetActive(true);
                TDLocks[4].SetActive(true);
                TDLocks[5].SetActive(true);
                break;
            
            case 2:
                TDLocks[0].SetActive(false);
                TDLocks[1].SetActive(false);
                TDLocks[2].SetActive(true);
                TDLocks[3].SetActive(true);
                TDLocks[4].SetActive(true);
                TDLocks[5].SetActive(true);
                break;
            
            case 1:
                TDLocks[0].SetActive(false);
                TDLocks[1].SetActive(true);
                TDLocks[2].SetActive(true);
                TDLocks[3].SetActive(true);
                TDLocks[4].SetActive(true);
                TDLocks[5].SetActive(true);
                break;
            
            default:
                TDLocks[0].SetActive(true);
                TDLocks[1].SetActive(true);
                TDLocks[2].SetActive(true);
                TDLocks[3].SetActive(true);
                TDLocks[4].SetActive(true);
                TDLocks[5].SetActive(true);
                break;
        }
    }

    public void SetStartTextMB()
    {
        // Text comes only from the claim array, not from unlock progress, so a locked entry still
        // shows its reward amount while unclaimed.
        for (int i = 0; i < moneyBagsAchievements.Length; i++)
        {
            // Claimed entries get the label and opaque pure green on both texts. Any other saved
            // value, including 0, gets the amount in opaque white.
            if (SaveManager.Instance.state.mbAchieveReward[i] == 3)
            {
                RewardTextMB[i].text = "Reward Claimed";
                RewardTextMB[i].color = new Color32(0, 255, 0, 255);
                TextSmallMB[i].color = new Color32(0, 255, 0, 255);
                
            }
            else
            {
                // With a reward of 500 this reads "Reward: 500"; the int is concatenated straight
                // into the string.
                RewardTextMB[i].text = "Reward: " + moneyBagsAchievementsRewards[i];
                RewardTextMB[i].color = new Color32(255, 255, 255, 255);
                TextSmallMB[i].color = new Color32(255, 255, 255, 255);
            }
        }
    }
    
    public void SetStartTextST()
    {
        // Mirrors SetStartTextMB over the speed-trap arrays and stAchieveReward.
        for (int i = 0; i < speedTrapsAchievements.Length; i++)
        {
            if (SaveManager.Instance.state.stAchieveReward[i] == 3)
            {
                RewardTextST[i].text = "Reward Claimed";
                RewardTextST[i].color = new Color32(0, 255, 0, 255);
                TextSmallST[i].color = new Color32(0, 255, 0, 255);
                
            }
            else
            {
                RewardTextST[i].text = "Reward: " + speedTrapsAchievementsRewards[i];
                RewardTextST[i].color = new Color32(255, 255, 255, 255);
                TextSmallST[i].color = new Color32(255, 255, 255, 255);
            }
        }
    }
    
    public void SetStartTextTD()
    {
        // Mirrors SetStartTextMB over the distance arrays and tdAchieveReward.
        for (int i = 0; i < totalDriveAchievements.Length; i++)
        {
            if (SaveManager.Instance.state.tdAchieveReward[i] == 3)
            {
                RewardTextTD[i].text = "Reward Claimed";
                RewardTextTD[i].color = new Color32(0, 255, 0, 255);
                TextSmallTD[i].color = new Color32(0, 255, 0, 255);
                
            }
            else
            {
                RewardTextTD[i].text = "Reward: " + totalDriveAchievementsRewards[i];
                RewardTextTD[i].color = new Color32(255, 255, 255, 255);
                TextSmallTD[i].color = new Color32(255, 255, 255, 255);
            }
        }
    }

    public void ShowAchievementPanel()
    {
        // Both objects are optional and only assigned ones are toggled, while the flag below is
        // cleared either way.
        if (achievementsPanel)
        {
            achievementsPanel.SetActive(true);
        }
        
        if (exclamationMark)
        {
            exclamationMark.SetActive(false);
        }

        isNewAchievementReady = false;
    }
    
    public void GetRewardMoneyBagAchieve(int ID)
    {
        // A second claim of the same ID only logs, so money is added at most once per entry while
        // the saved value stays 3. ID must be a valid index into the claim array and into every
        // money-bag UI array.
        if (SaveManager.Instance.state.mbAchieveReward[ID] == 3)
        {
            Debug.Log("Reward already CLAIMED");
        }
        else
        {
            // The claim is marked before Save, so the stored state holds the added money and the
            // claimed value together.
            SaveManager.Instance.state.money += moneyBagsAchievementsRewards[ID];
            SaveManager.Instance.state.mbAchieveReward[ID] = 3;
            SaveManager.Instance.Save();
            
            // Repeats what SetStartTextMB does for a claimed entry, so the panel matches without a
            // full refresh.
            RewardTextMB[ID].text = "Reward Claimed";
            RewardTextMB[ID].color = new Color32(0, 255, 0, 255);
            TextSmallMB[ID].color = new Color32(0, 255, 0, 255);
            MBCheckmarks[ID].SetActive(true);
            // GarageManager.Instance is used without a null check, so a claim assumes a garage
            // manager exists in the scene.
            GarageManager.Instance.UpdateMoneyText();

            Debug.Log("Congrats! Reward received!");
        }
    }
    
    public void GetRewardSpeedTrapAchieve(int ID)
    {
        // Same flow as the money-bag claim, against stAchieveReward and the speed-trap reward and
        // UI arrays.
        if (SaveManager.Instance.state.stAchieveReward[ID] == 3)
        {
            Debug.Log("Reward already CLAIMED");
        }
        else
        {
            SaveManager.Instance.state.money += speedTrapsAchievementsRewards[ID];
            SaveManager.Instance.state.stAchieveReward[ID] = 3;
            SaveManager.Instance.Save();
            
            RewardTextST[ID].text = "Reward Claimed";
            RewardTextST[ID].color = new Color32(0, 255, 0, 255);
            TextSmallST[ID].color = new Color32(0, 255, 0, 255);
            STCheckmarks[ID].SetActive(true);
            GarageManager.Instance.UpdateMoneyText();

            Debug.Log("Congrats! Reward received!");
        }
    }
    
    public void GetRewardTotalDriveAchieve(int ID)
    {
        // Same flow as the money-bag claim, against tdAchieveReward and the distance reward and UI
        // arrays.
        if (SaveManager.Instance.state.tdAchieveReward[ID] == 3)
        {
            Debug.Log("Reward already CLAIMED");
        }
        else
        {
            SaveManager.Instance.state.money += totalDriveAchievementsRewards[ID];
            SaveManager.Instance.state.tdAchieveReward[ID] = 3;
            SaveManager.Instance.Save();
            
            RewardTextTD[ID].text = "Reward Claimed";
            RewardTextTD[ID].color = new Color32(0, 255, 0, 255);
            TextSmallTD[ID].color = new Color32(0, 255, 0, 255);
            TDCheckmarks[ID].SetActive(true);
            GarageManager.Instance.UpdateMoneyText();

            Debug.Log("Congrats! Reward received!");
        }
    }
}
