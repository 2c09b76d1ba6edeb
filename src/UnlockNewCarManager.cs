/*
 * Tracks the next car that the player can earn by distance driven and shows progress toward its
 * cost on the pause menu. garageCarID, carCostKm and carSprites are parallel arrays read with the
 * same index, so they must line up entry for entry. UpdateCarToUnlock skips cars that are already
 * owned, saving the new index as it goes, then updates the sprite, progress text, slider and the
 * interactable state of the car button.
 */
using UnityEngine;
using UnityEngine.UI;

// manages the cars that unlock with KMs, based on progress
public class UnlockNewCarManager : MonoBehaviour
{

    // get an instance for it
    public static UnlockNewCarManager Instance { get; set; }

    [Header("Car that are unlockable with KM IDs - same as in Garage")]
    public int[] garageCarID;
    [Header("Car Prices in KM - same as in Garage")]
    public int[] carCostKm;
    [Header("UI Buttons on Pause Menu")]
    public Button carButton;
    [Header("Icons")]
    public Image carImage;
    public Sprite[] carSprites;
    [Header("UI Elements")]
    public Slider kmSlider;
    public Text distanceT;
    [Header("Current Car to Unlock ID")]
    private int currCarToUnlock;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UpdateCarToUnlock();
    }

    /// <summary>
    /// The saved index must be within the arrays. A distanceUnits value other than 0 or 1 updates
    /// only the sprite.
    /// </summary>
    public void UpdateCarToUnlock()
    {
        // set next car to unlock
        currCarToUnlock = SaveManager.Instance.state.currentCarToUnlockWithKm;

        // check if car is unlocked; once all are owned, the last one stays shown
        while (currCarToUnlock < garageCarID.Length - 1 && SaveManager.Instance.IsCarOwned(garageCarID[currCarToUnlock]))
        {
            // Each owned car moves the index on by one and is saved at once; the loop stops at the
            // last index even if that car is owned, so the index never goes past the arrays.
            currCarToUnlock++;
            SaveManager.Instance.NextCarToUnlockWithKm(currCarToUnlock);
        }

        carImage.sprite = carSprites[currCarToUnlock];

        // Update sliders and counting texts
        if (SaveManager.Instance.state.distanceUnits == 0)
        {
            distanceT.text = (SaveManager.Instance.state.distanceTravelled / 1000).ToString("f2") + "/" + ((float)carCostKm[currCarToUnlock]).ToString("f2") + " KM";
            kmSlider.value = (SaveManager.Instance.state.distanceTravelled / 1000) / carCostKm[currCarToUnlock];

            // Distance is divided by 1000 before being compared with the cost, so 5000 travelled
            // against a cost of 5 meets the test and enables the button.
            if (SaveManager.Instance.state.distanceTravelled / 1000 >= carCostKm[currCarToUnlock])
            {
                carButton.interactable = true;
                distanceT.text = "Go to Garage to unlock!";
                distanceT.color = Color.yellow;
            }
            else
            {
                carButton.interactable = false;
                distanceT.color = Color.white;
            }
        }
        else if (SaveManager.Instance.state.distanceUnits == 1)
        {
            distanceT.text = (SaveManager.Instance.state.distanceTravelled / 1000 * 0.62f).ToString("f2") + "/" + (carCostKm[currCarToUnlock] * 0.62f).ToString("f2") + " mi";
            kmSlider.value = (SaveManager.Instance.state.distanceTravelled / 1000 * 0.62f) / (carCostKm[currCarToUnlock] * 0.62f);

            // Both sides are scaled by 0.62, so the result matches the KM branch and only the
            // shown figures change, for example a cost of 10 is shown as 6.20 mi.
            if (SaveManager.Instance.state.distanceTravelled / 1000 * 0.62f >= carCostKm[currCarToUnlock] * 0.62f)
            {
                carButton.interactable = true;
                distanceT.text = "Go to Garage to unlock!";
                distanceT.color = Color.yellow;
            }
            else
            {
                carButton.interactable = false;
                distanceT.color = Color.white;
            }
        }
    }

    public void GoToGarageMakeActiveKmCarYouUnlocked()
    {
        // Marks the current unlock target as the active garage car and saves, so the garage opens
        // on it.
        SaveManager.Instance.state.activeGarageCar = garageCarID[currCarToUnlock];
        SaveManager.Instance.Save();
    }

    // unlock it with KM
    public void MakeButtonInteractable()
    {
        if (!carButton.interactable)
        {
            carButton.interactable = true;
        }
    }
}
