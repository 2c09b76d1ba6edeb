/*
 * Holds all of the player's progress in one SaveState and persists it as a serialized string under
 * the PlayerPrefs key save. A single instance survives scene loads through DontDestroyOnLoad and
 * is reached through Instance; any later copy destroys itself. Apart from ResetSave, every method
 * that changes state calls Save right after the change. Flags and per-item arrays use the value 3
 * to mark owned, completed or accepted, and the Is checks treat only 3 as true.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    public static SaveManager Instance { get; set; }
    public SaveState state;

    /// <summary>
    /// A duplicate created by a reloaded scene is destroyed, but Destroy takes effect only at the
    /// end of the frame, so Load below still runs for that copy as well.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        Load();
    }

    public void Save()
    {
        PlayerPrefs.SetString("save", Helper.Serialize<SaveState>(state));
    }

    /// <summary>
    /// When no stored key exists, a fresh SaveState is written at once, so later runs take the
    /// deserialize path.
    /// </summary>
    public void Load()
    {
        if (PlayerPrefs.HasKey("save"))
        {
            state = Helper.Deserialize<SaveState>(PlayerPrefs.GetString("save"));
        }
        else
        {
            state = new SaveState();
            Save();
            Debug.Log("No save file found, creating a new one!");
        }
    }

    /// <summary>
    /// The index must fall within the car array. A fresh SaveState leaves all its arrays null, so
    /// these lookups rely on the arrays being sized before use.
    /// </summary>
    public bool IsCarOwned(int index)
    {
        if (state.car[index] == 3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks the balance, then deducts, unlocks and saves. With too little money nothing changes
    /// and false is returned. BuyCarWithGold works the same way with gold.
    /// </summary>
    public bool BuyCarWithMoney(int index, int cost)
    {
        if (state.money >= cost)
        {
            state.money -= cost;
            UnlockCar(index);
            Save();
            return true;
        }
        return false;
    }

    public bool BuyCarWithGold(int index, int cost)
    {
        if (state.gold >= cost)
        {
            state.gold -= cost;
            UnlockCar(index);
            Save();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Distance is compared in thousands: 12,500 travelled gives 12.5, which is enough for a cost
    /// of 12. The distance itself is not spent.
    /// </summary>
    public bool UnlockCarWithKm(int index, int cost)
    {
        if (state.distanceTravelled / 1000.0f >= cost)
        {
            UnlockCar(index);
            Save();
            return true;
        }
        return false;
    }

    public void PlayerPreferenceCarControls(int index)
    {
        state.carControls = index;
        Save();
    }
    public void PlayerPreferenceTransmissionType(int index)
    {
        state.transmissionType = index;
        Save();
    }
    public void PlayerPreferenceDistanceUnits(int index)
    {
        state.distanceUnits = index;
        Save();
    }
    public void PlayerPreferenceGraphicsQuality(int index)
    {
        state.qualityGraphics = index;
        Save();
    }
    public void PlayerPreferenceCameraViewDistance(float value)
    {
        state.cameraViewDistance = value;
        Save();
    }

    public void OnClickYoutubeButtonPressed()
    {
        state.youtubeButtonPressed = 3;
        Save();
    }
    public void OnClickGoogleButtonPressed()
    {
        state.googleButtonPressed = 3;
        Save();
    }
    public void OnClickFacebookButtonPressed()
    {
        state.facebookButtonPressed = 3;
        Save();
    }
    public void OnClickTwitterButtonPressed()
    {
        state.twitterButtonPressed = 3;
        Save();
    }

    public void UnlockCar(int index)
    {
        state.car[index] = 3;
        Save();
    }

    public void NextCarToUnlockWithKm(int index)
    {
        state.currentCarToUnlockWithKm = index;
        Save();
    }

    public bool IsSpeedTrapChallengeCompleted(int index)
    {
        if (state.speedTrapChallenge[index] == 3)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Pays the reward and raises the total on every call, even for an index already at 3.
    /// IsSpeedTrapChallengeCompleted is the check that tells the two cases apart.
    /// </summary>
    public void SpeedTrapChallengeCompleted(int reward, int index)
    {
        state.money += reward;
        state.speedTrapsCompletedTotal++;
        state.speedTrapChallenge[index] = 3;
        Save();
    }

    public bool IsCheckpointMissionCompleted(int index)
    {
        if (state.checkpointsMission[index] == 3)
        {
            return true;
        }
        return false;
    }
    public void CheckpointMissionCompleted(int reward, int index)
    {
        state.money += reward;

        state.checkpointsMission[index] = 3;
        Save();
    }

    public bool IsRacerMissionCompleted(int index)
    {
        if(state.racerMission[index] == 3)
        {
            return true;
        }
        return false;
    }
    public void RacerMissionCompleted(int reward, int missionID)
    {
        state.money += reward;

        state.racerMission[missionID] = 3;
        Save();
    }

    public bool IsBigMoneyPickupCollected(int index)
    {
        if (state.bigMoneyPickup[index] == 3)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// As with speed traps, repeat calls for one index add the reward and the count again.
    /// BigGoldPickupCollected behaves the same with gold.
    /// </summary>
    public void BigMoneyPickupCollected(int reward, int index)
    {
        state.money += reward;
        state.bigMoneyCollectedTotal++;
        state.bigMoneyPickup[index] = 3;
        Save();
    }

    public bool IsBigGoldPickupCollected(int index)
    {
        if (state.bigGoldPickup[index] == 3)
        {
            return true;
        }
        return false;
    }
    public void BigGoldPickupCollected(int reward, int index)
    {
        state.gold += reward;
        state.bigGoldCollectedTotal++;
        state.bigGoldPickup[index] = 3;
        Save();
    }

    /// <summary>
    /// Saves before refreshing the garage display, so the credit is stored even if that refresh
    /// call fails. The rewarded video methods below follow the same order.
    /// </summary>
    public void IAPBoughtCash(int moneyBought)
    {
        state.money += moneyBought;
        Save();
        GarageManager.Instance.UpdateMoneyText();
    }

    public void IAPBoughtGold(int goldBought)
    {
        state.gold += goldBought;
        Save();
        GarageManager.Instance.UpdateMoneyText();
    }
    public void IAPBoughtNoAds()
    {
        // The flag is set, ads are removed and the banner is hidden before the single Save at the
        // end.
        state.userPurchasedNoAds = 3;
        Advertisements.Instance.RemoveAds(true);
        Advertisements.Instance.HideBanner();
        Save();
    }

    public void PrivacyPolicyAccepted ()
    {
        state.userAcceptedPrivacyPolicy = 3;
        Save();
    }

    public void RewardedVideoAdCash(int CashReward)
    {
        state.money += CashReward;
        Save();
        GarageManager.Instance.UpdateMoneyText();
    }

    public void RewardedVideoAdGold(int goldReward)
    {
        state.gold += goldReward;
        Save();
        GarageManager.Instance.UpdateMoneyText();
    }

    /// <summary>
    /// Deletes the stored key and resets memory without saving. The next Save writes the blank
    /// state, and a Load before then would create one anyway.
    /// </summary>
    public void ResetSave()
    {
        PlayerPrefs.DeleteKey("save");
        state = new SaveState();
    }
    public void PlayerPreferenceCarBehaviorType(int index)
    {
        state.carBehaviorType = index;
        Save();
    }
}
