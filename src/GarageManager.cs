/*
 * Runs the garage scene and exposes itself as the static Instance from Awake. Start prepares the
 * save state on a first run, shows the saved car and sets up the lock panel and price labels.
 * selectedIndex indexes spawnableVehicles and every price array; the arrow methods cycle it, and
 * UpdateLockCurrentCar shows either the car menu or the lock panel with each non-zero price.
 * Purchases go through SaveManager and open a shop tab on failure. ZZZ_FindActiveCar must run
 * before the other ZZZ_ methods, and ZZZ_SetPickersOnActiveCar must run before any color purchase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GarageManager : MonoBehaviour {
    /// <summary>
    /// Shows distanceTravelled divided by 1000 with a KM label, or that value times 0.62 with an MI
    /// label.
    /// </summary>
    [Header("Total Distance Travelled by Player")]
    public Text totalDistanceTravelledText;
    /// <summary>
    /// Shows the one-based number of the shown car, so selectedIndex 0 appears as 1.
    /// </summary>
    public Text carIDText;

    /// <summary>
    /// The order here defines the car index used by selectedIndex, by the save arrays and by each
    /// ColorPickerOnCarNEW ID.
    /// </summary>
    [Header("Vehicles to Spawn in Garage")]
    public RCC_CarControllerV3[] spawnableVehicles;

    /// <summary>
    /// Each array is read at selectedIndex, so it needs one entry per car. A price of 0 hides that
    /// way of buying in UpdateLockCurrentCar. carCostKm is in kilometres and is compared with
    /// distanceTravelled divided by 1000.
    /// </summary>
    [Header("Prices for Vehicles")]
    public int[] carCostMoney;
    public int[] carCostGold;
    public int[] carCostKm;
    public int[] carCostShare1;

    [Header("Car Select Bottom Menu")]
    public GameObject carSelectBottomMenu;

    [Header("Lock Panel")]
    public GameObject Lock;
    public GameObject moneyButton;
    public GameObject kmButton;
    public GameObject goldButton;
    public GameObject share1Button;

    [Header("UI Text on Buy Car buttons")]
    public Text vehiclePriceMoneyText;
    public Text vehiclePriceGoldText;

    [Header("Buy Car with KM buttons")]
    public Slider KmSlider;
    public Text vehiclePriceKmText;
    public GameObject UnlockByKmButton;

    [Header("Where to Spawn Vehicles in Garage")]
    public Transform spawnPosition;
    /// <summary>
    /// Loaded from activeGarageCar in Start and saved back only by SelectVehicle.
    /// ColorPickerOnCarNEW compares its ID with this value.
    /// </summary>
    public int selectedIndex = 0;

    [Header("UI Arrows for Car Select")]
    public Button ArrowPrev;
    public Button ArrowNext;

    [Header("UI Texts for Player Money/Gold")]
    public Text totalMoneyTextUI;
    public Text totalGoldTextUI;

    [Header("Shop Elements")]
    public GameObject ShopPanel;
    public Image cashButtonIMG;
    public Image goldButtonIMG;
    public GameObject CashWindow;
    public GameObject GoldWindow;

    public GameObject backButtonShop;
    public GameObject giftButton;
    public GameObject dailyRewardsButton;
    public GameObject achievementsButton;

    /// <summary>
    /// Deducted from state.money by the ZZZ_BuyColor* methods and written to the price labels in
    /// Start.
    /// </summary>
    [Header("Color Customization Prices")]
    public int costBodyPaint = 500;
    public int costWheelPaint = 200;
    public int costNeonPaint = 100;

    public Text PriceTextBody;
    public Text PriceTextWheel;
    public Text PriceTextNeon;

    /// <summary>
    /// A paint purchase disables these buttons, and the picker handlers in ColorPickerOnCarNEW
    /// enable them again when a new color is previewed.
    /// </summary>
    public Button buyButtonBody_Money;
    public Button buyButtonBody_Ad;
    public Button buyButtonWheel_Money;
    public Button buyButtonWheel_Ad;
    public Button buyButtonNeon_Money;
    public Button buyButtonNeon_Ad;

    /// <summary>
    /// Highlighted by the ZZZZZZ_ActiveButton methods and reset by the ZZZ_Discard methods.
    /// </summary>
    [Header("Color Customization Prices")]
    public Image bodyColorButton;
    public Text bodyColorText;
    public Image wheelColorButton;
    public Text wheelColorText;
    public Image neonColorButton;
    public Text neonColorText;

    /// <summary>
    /// These pickers are shared by all cars; ZZZ_SetPickersOnActiveCar hands them to the car script
    /// that ZZZ_FindActiveCar found.
    /// </summary>
    [Header("Color Pickers from Canvas")]
    public ColorPicker colorPickerForCarBody;
    public ColorPicker colorPickerForCarWheel;
    public ColorPicker colorPickerForCarNeon;
    public ColorPickerOnCarNEW ColorPickerOnCarScript;

    /// <summary>
    /// Set in Awake, so other scripts can read it from their Start onward; a second GarageManager
    /// would replace it.
    /// </summary>
    public static GarageManager Instance { get; set; }

    void Awake () {
        Instance = this;
    }

    void Start () {
        UpdateMoneyText ();

        // Loaded before the first-run block, which does not change it.
        selectedIndex = SaveManager.Instance.state.activeGarageCar;
        // firstGameRun 0 marks a save state that has not been set up. This block sizes every
        // per-car array to spawnableVehicles.Length and is skipped once the flag is 3. The arrays
        // are sized only here, so a car index must stay below the length they got on the first
        // run.
        if (SaveManager.Instance.state.firstGameRun == 0) {
            SaveManager.Instance.state.car = new int[spawnableVehicles.Length];
            for (int i = 0; i < spawnableVehicles.Length; i++) {
                SaveManager.Instance.state.car[i] = 0;
            }

            // Initial car
            SaveManager.Instance.state.car[0] = 3;

            // The lock is set again just below from IsCarOwned, so this value lasts only until
            // then.
            Lock.SetActive (false);

            // Car colors
            SaveManager.Instance.state.bodyR = new float[spawnableVehicles.Length];
            // New float arrays start at 0 for every component; ColorPickerOnCarNEW reads them only
            // where the matching flag is 3.
            SaveManager.Instance.state.bodyG = new float[spawnableVehicles.Length];
            SaveManager.Instance.state.bodyB = new float[spawnableVehicles.Length];

            SaveManager.Instance.state.wheelR = new float[spawnableVehicles.Length];
            SaveManager.Instance.state.wheelG = new float[spawnableVehicles.Length];
            SaveManager.Instance.state.wheelB = new float[spawnableVehicles.Length];

            SaveManager.Instance.state.neonR = new float[spawnableVehicles.Length];
            SaveManager.Instance.state.neonG = new float[spawnableVehicles.Length];
            SaveManager.Instance.state.neonB = new float[spawnableVehicles.Length];

            // Track if we have already changed a given color (bought it) for a given car
            SaveManager.Instance.state.isFirstTimeBodyColorChanged = new int[spawnableVehicles.Length];
            SaveManager.Instance.state.isFirstTimeWheelColorChanged = new int[spawnableVehicles.Length];
            SaveManager.Instance.state.isFirstTimeNeonColorChanged = new int[spawnableVehicles.Length];

            // Set is first time changed colors for all cars available to FALSE (0)
            for (int i = 0; i < spawnableVehicles.Length; i++) {
                SaveManager.Instance.state.isFirstTimeBodyColorChanged[i] = 0;
                SaveManager.Instance.state.isFirstTimeWheelColorChanged[i] = 0;
                SaveManager.Instance.state.isFirstTimeNeonColorChanged[i] = 0;
            }

            // Set Default Measurements to Miles
            SettingsGarage.Instance.SetUnits (1);

            // Set Default Graphics Quality to High
            SettingsGarage.Instance.SetGraphicsQuality (2);

            // Start does not call Save, so this flag persists only if a later Save runs, such as
            // the one in SelectVehicle or in a paint purchase.
            SaveManager.Instance.state.firstGameRun = 3;
        }

        // Sets the lock from ownership of the loaded car. UpdateLockCurrentCar at the end of Start
        // sets it again, together with the price buttons.
        if (SaveManager.Instance.IsCarOwned (selectedIndex)) {
            Lock.SetActive (false);
        }

        else {
            Lock.SetActive (true);
        }

        // Set Initial Distance Settings
        if (SaveManager.Instance.state.distanceUnits == 0) {
            // Kilometers
            totalDistanceTravelledText.text = (SaveManager.Instance.state.distanceTravelled / 1000.0f).ToString ("f2") + " KM";
        }

        else {
            // Miles
            totalDistanceTravelledText.text = ((SaveManager.Instance.state.distanceTravelled / 1000.0f) * 0.62f).ToString ("f2") + " MI";
        }

        // Body Color Change Cost
        PriceTextBody.text = costBodyPaint.ToString ();
        // Wheel Color Change Cost
        PriceTextWheel.text = costWheelPaint.ToString ();
        // Neon Color Change Cost
        PriceTextNeon.text = costNeonPaint.ToString ();

        // Initial Car ID String for UI text
        carIDText.text = (selectedIndex + 1).ToString ();

        // Active car enable
        spawnableVehicles[selectedIndex].gameObject.SetActive (true);
        // Turn on Headlights
        spawnableVehicles[selectedIndex].lowBeamHeadLightsOn = true;
        // Don't crank the engine (no puff of smoke)
        spawnableVehicles[selectedIndex].engineRunning = false;

        // Update Lock
        UpdateLockCurrentCar ();

    }

    // Update money text from garage
    public void UpdateMoneyText () {
        // Values above 50 use the grouping pattern, so 1234567 becomes 1,234,567 with a comma
        // group separator. Smaller values use plain ToString, which prints 0 as "0" where the #
        // pattern would print an empty string.
        if (SaveManager.Instance.state.gold > 50) {
            totalGoldTextUI.text = SaveManager.Instance.state.gold.ToString ("###,###,###,###");
        }

        else {
            totalGoldTextUI.text = SaveManager.Instance.state.gold.ToString ();
        }

        if (SaveManager.Instance.state.money > 50) {
            totalMoneyTextUI.text = SaveManager.Instance.state.money.ToString ("###,###,###,###");
        }

        else {
            totalMoneyTextUI.text = SaveManager.Instance.state.money.ToString ();
        }
    }

    // Update distance travelled UI text
    public void UpdateDistanceUnits () {
        // Kilometres divide distanceTravelled by 1000, and miles also multiply by 0.62. For
        // example, 12345 gives "12.35 KM", or 7.6539 shown as "7.65 MI". Start builds the same
        // text inline.
        if (SaveManager.Instance.state.distanceUnits == 0) {
            totalDistanceTravelledText.text = (SaveManager.Instance.state.distanceTravelled / 1000.0f).ToString ("f2") + " KM";
        }

        else {
            totalDistanceTravelledText.text = ((SaveManager.Instance.state.distanceTravelled / 1000.0f) * 0.62f).ToString ("f2") + " MI";
        }
    }

    // While in the Garage, change to a next vehicle in the current selection art list
    public void NextVehicle () {
        // Wraps past the last car to 0: with 5 cars, index 4 becomes 5 and then 0.
        selectedIndex++;
        if (selectedIndex > spawnableVehicles.Length - 1) {
            selectedIndex = 0;
        }

        // Find ids for custom car view inside garage
        carIDText.text = (selectedIndex + 1).ToString ();

        // Every car in the array is disabled before the chosen one is enabled, so only that one
        // stays active. The choice is not saved until SelectVehicle.
        for (int i = 0; i < spawnableVehicles.Length; i++) {
            spawnableVehicles[i].gameObject.SetActive (false);
        }

        spawnableVehicles[selectedIndex].gameObject.SetActive (true);
        UpdateLockCurrentCar ();
    }

    // While in the Garage, change to a previous vehicle in the current selection list
    public void PreviousVehicle () {
        // Wraps below 0 to the last car: with 5 cars, index 0 becomes -1 and then 4.
        selectedIndex--;
        if (selectedIndex < 0) {
            selectedIndex = spawnableVehicles.Length - 1;
        }

        // Find ids for custom car view inside garage
        carIDText.text = (selectedIndex + 1).ToString ();

        for (int i = 0; i < spawnableVehicles.Length; i++) {
            spawnableVehicles[i].gameObject.SetActive (false);
        }

        spawnableVehicles[selectedIndex].gameObject.SetActive (true);
        UpdateLockCurrentCar ();
    }

    // Check before spawning a new model
    // See if you own it or not
    public void UpdateLockCurrentCar () {
        // Owned cars get the car menu with headlights on. Unowned cars get the lock panel,
        // headlights off and their price details. engineRunning is false in both branches.
        if (SaveManager.Instance.IsCarOwned (selectedIndex)) {
            if (Lock != null) {
                Lock.SetActive (false);
            }

            carSelectBottomMenu.SetActive (true);
            spawnableVehicles[selectedIndex].lowBeamHeadLightsOn = true;
            spawnableVehicles[selectedIndex].engineRunning = false;

        }

        else {
            if (Lock != null) {
                Lock.SetActive (true);
            }

            spawnableVehicles[selectedIndex].lowBeamHeadLightsOn = false;
            spawnableVehicles[selectedIndex].engineRunning = false;

            // Each way of buying is offered only when its price for this car is non-zero.
            if (carCostMoney[selectedIndex] == 0) {
                moneyButton.SetActive (false);
            }

            else {
                moneyButton.SetActive (true);
            }

            if (carCostKm[selectedIndex] == 0) {
                kmButton.SetActive (false);
            }

            else {
                kmButton.SetActive (true);
            }

            if (carCostGold[selectedIndex] == 0) {
                goldButton.SetActive (false);
            }

            else {
                goldButton.SetActive (true);
            }

            if (carCostShare1[selectedIndex] == 0) {
                share1Button.SetActive (false);
            }

            else {
                share1Button.SetActive (true);
            }

            // A price of 0 prints as empty with this pattern, but its button is already hidden
            // above.
            carSelectBottomMenu.SetActive (false);
            vehiclePriceMoneyText.text = carCostMoney[selectedIndex].ToString ("###,###,###,###");
            vehiclePriceGoldText.text = carCostGold[selectedIndex].ToString ("###,###,###,###");

            // Output KM/Miles on Lock Screen
            if (SaveManager.Instance.state.distanceUnits == 0) {
                // The label pairs the distance covered with the target: distanceTravelled 12345
                // against a cost of 50 gives "12.35/50.00 KM" and a slider value of 12.345 / 50 =
                // 0.2469.
                vehiclePriceKmText.text = (SaveManager.Instance.state.distanceTravelled / 1000.0f).ToString ("f2") + "/" + carCostKm[selectedIndex].ToString ("f2") + " KM";
                KmSlider.value = (SaveManager.Instance.state.distanceTravelled / 1000.0f) / carCostKm[selectedIndex];
            }

            else {
                // Both sides are scaled by 0.62, so the slider gets the same ratio as in
                // kilometres and only the label changes.
                vehiclePriceKmText.text = ((SaveManager.Instance.state.distanceTravelled / 1000.0f) * 0.62f).ToString ("f2") + "/" + (carCostKm[selectedIndex] * 0.62f).ToString ("f2") + " MI";
                KmSlider.value = ((SaveManager.Instance.state.distanceTravelled / 1000.0f) * 0.62f) / (carCostKm[selectedIndex] * 0.62f);
            }

            // Check if we have travelled enough to unlock the car
            if (SaveManager.Instance.state.distanceTravelled / 1000.0f >= carCostKm[selectedIndex]) {
                UnlockByKmButton.SetActive (true);
            }

            else {
                UnlockByKmButton.SetActive (false);
            }
        }
    }

    // In the garage menu we have a demo button that starts the current car's engine
    public void PlayButtonPressed () {
        spawnableVehicles[selectedIndex].StartEngineFenvira ();
    }

    // While in the Garage, select a given vehicle
    public void SelectVehicle () {
        // Start loads this saved activeGarageCar into selectedIndex the next time it runs.
        SaveManager.Instance.state.activeGarageCar = selectedIndex;
        SaveManager.Instance.Save ();

        // Don't crank the engine (no puff of smoke)
        spawnableVehicles[selectedIndex].engineRunning = false;
    }

    // Buy a car with cash
    public void BuyCarWithMoney () {
        // SaveManager decides whether the purchase succeeds. On success, the lock and the menu
        // change here directly without UpdateLockCurrentCar; on failure, the cash tab of the shop
        // opens.
        if (SaveManager.Instance.BuyCarWithMoney (selectedIndex, carCostMoney[selectedIndex])) {
            Lock.SetActive (false);
            carSelectBottomMenu.SetActive (true);
            spawnableVehicles[selectedIndex].lowBeamHeadLightsOn = true;
            Debug.Log ("Success! Car " + selectedIndex + " bought with Money!");
            UpdateMoneyText ();
        }

        else {
            Debug.Log ("Not enough Money!");
            ShowShopMoney ();
        }
    }

    // Buy a car with gold
    public void BuyCarWithGold () {
        // Same flow with gold; a failure opens the gold tab.
        if (SaveManager.Instance.BuyCarWithGold (selectedIndex, carCostGold[selectedIndex])) {
            Lock.SetActive (false);
            carSelectBottomMenu.SetActive (true);
            spawnableVehicles[selectedIndex].lowBeamHeadLightsOn = true;
            Debug.Log ("Success! Car " + selectedIndex + " bought with Gold!");
            UpdateMoneyText ();
        }

        else {
            Debug.Log ("Not enough Money!");
            ShowShopGold ();
        }
    }

    // Unlock a car with distance travelled
    public void UnlockCarWithKm () {
        // A failed unlock only logs; no shop opens.
        if (SaveManager.Instance.UnlockCarWithKm (selectedIndex, carCostKm[selectedIndex])) {
            Lock.SetActive (false);
            carSelectBottomMenu.SetActive (true);
            spawnableVehicles[selectedIndex].lowBeamHeadLightsOn = true;
            Debug.Log ("Success! Car " + selectedIndex + " unlocked with KM!");
            UpdateMoneyText ();
        }

        else {
            Debug.Log ("Not enough Distance Travelled!");
        }
    }

    // Reset (moves vehicle to spawn point and turns off engine)
    public void DeSelectVehicle () {
        // Deregisters the vehicle from RCC first, then puts it back on spawnPosition with the
        // engine off, control disabled and all linear and angular motion cleared.
        RCC.DeRegisterPlayerVehicle ();
        spawnableVehicles[selectedIndex].transform.position = spawnPosition.position;
        spawnableVehicles[selectedIndex].transform.rotation = spawnPosition.rotation;
        spawnableVehicles[selectedIndex].KillEngine ();
        spawnableVehicles[selectedIndex].SetCanControl (false);
        spawnableVehicles[selectedIndex].GetComponent<Rigidbody> ().ResetInertiaTensor ();
        spawnableVehicles[selectedIndex].GetComponent<Rigidbody> ().velocity = Vector3.zero;
        spawnableVehicles[selectedIndex].GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
    }


    /// COLOR STUFF IS BELOW ///
    ////////////////////////////

    // Find the script on a given car parent that handles color changes
    public void ZZZ_FindActiveCar () {
        // GetComponent returns null when the car has no ColorPickerOnCarNEW, which leaves the
        // other ZZZ_ methods without a car script. Call it again after the shown car changes, or
        // the field keeps pointing to the previous car.
        ColorPickerOnCarScript = spawnableVehicles[selectedIndex].gameObject.GetComponent<ColorPickerOnCarNEW>();
    }

    // Set the renderer materials we can change colors on, and their associated pickers
    public void ZZZ_SetPickersOnActiveCar () {
        // The pickers are assigned before InitializeDefaultColors, which reads them and wires
        // their handlers without null checks.
        ColorPickerOnCarScript.pickerBody = colorPickerForCarBody;
        ColorPickerOnCarScript.pickerWheel = colorPickerForCarWheel;
        ColorPickerOnCarScript.pickerNeon = colorPickerForCarNeon;

        ColorPickerOnCarScript.InitializeDefaultColors ();
    }

    // Remove pickers from car
    public void ZZZ_UnsetPickersOnActiveCar () {
        // While the pickers are null, the car's SetColor* and DiscardColor* methods skip their
        // work through their own null checks.
        ColorPickerOnCarScript.pickerBody = null;
        ColorPickerOnCarScript.pickerWheel = null;
        ColorPickerOnCarScript.pickerNeon = null;
    }

    // Buy the body color from player money
    public void ZZZ_BuyColorBody () {
        // Exactly the price is enough: 750 money buys the 500 body paint and leaves 250, and 500
        // leaves 0. The order matters: SetColorBody commits the picker color into the car's
        // fields, SaveBodyColor copies those fields into the state, and only then does Save
        // persist both the lower money and the color.
        if (SaveManager.Instance.state.money >= costBodyPaint) {
            SaveManager.Instance.state.money -= costBodyPaint;

            ColorPickerOnCarScript.SetColorBody ();
            Debug.Log ("Body Color bought with Money!");

            ColorPickerOnCarScript.SaveBodyColor ();

            UpdateMoneyText ();
            SaveManager.Instance.Save ();

            // Both buttons stay disabled until the car's picker handler sees a new color.
            buyButtonBody_Money.interactable = false;
            buyButtonBody_Ad.interactable = false;
        }

        else {
            Debug.Log ("Not enough Money to buy Body Color!");
            ShowShopMoney ();
        }

    }

    // Buy the wheel color from player money
    public void ZZZ_BuyColorWheel () {
        // Same order as the body purchase, using costWheelPaint.
        if (SaveManager.Instance.state.money >= costWheelPaint) {
            SaveManager.Instance.state.money -= costWheelPaint;

            ColorPickerOnCarScript.SetColorWheel ();
            Debug.Log ("Wheel Color bought with Money!");

            ColorPickerOnCarScript.SaveWheelColor ();

            UpdateMoneyText ();
            SaveManager.Instance.Save ();

            buyButtonWheel_Money.interactable = false;
            buyButtonWheel_Ad.interactable = false;
        }

        else {
            Debug.Log ("Not enough Money to buy Wheel Color!");
            ShowShopMoney ();
        }

    }

    // Buy the neon color from player money
    public void ZZZ_BuyColorNeon () {
        // Same order again, using costNeonPaint.
        if (SaveManager.Instance.state.money >= costNeonPaint) {
            SaveManager.Instance.state.money -= costNeonPaint;

            ColorPickerOnCarScript.SetColorNeon ();
            Debug.Log ("Neon Color bought with Money!");

            ColorPickerOnCarScript.SaveNeonColor ();

            UpdateMoneyText ();
            SaveManager.Instance.Save ();

            buyButtonNeon_Money.interactable = false;
            buyButtonNeon_Ad.interactable = false;
        }

        else {

            Debug.Log ("Not enough Money to buy Neon Color!");
            ShowShopMoney ();

        }

    }

    // Show shop with Money tab if player doesnt have enough Cash
    public void ShowShopMoney () {
        // Opens the shop on the cash tab, leaves the back button as the only side button shown,
        // and tints the cash tab green and the gold tab grey.
        ShopPanel.SetActive (true);
        CashWindow.SetActive (true);
        GoldWindow.SetActive (false);

        backButtonShop.SetActive (true);
        giftButton.SetActive (false);
        dailyRewardsButton.SetActive (false);
        achievementsButton.SetActive (false);

        cashButtonIMG.color = new Color32 (0, 255, 0, 255);
        goldButtonIMG.color = new Color32 (120, 120, 120, 255);
    }

    // Show shop with Gold tab if player doesnt have enough Gold
    public void ShowShopGold () {
        // Mirror of ShowShopMoney for the gold tab, tinted orange while the cash tab turns grey.
        ShopPanel.SetActive (true);
        CashWindow.SetActive (false);
        GoldWindow.SetActive (true);

        backButtonShop.SetActive (true);
        giftButton.SetActive (false);
        dailyRewardsButton.SetActive (false);
        achievementsButton.SetActive (false);

        goldButtonIMG.color = new Color32 (255, 162, 0, 255);
        cashButtonIMG.color = new Color32 (120, 120, 120, 255);

    }

    // Revert ALL colors
    public void ZZZ_DiscardAllColors () {
        // Each discard only resets a picker. The white tint at alpha 200 undoes the cyan highlight
        // set by the ZZZZZZ_ActiveButton methods.
        ColorPickerOnCarScript.DiscardColorBody ();
        ColorPickerOnCarScript.DiscardColorWheel ();
        ColorPickerOnCarScript.DiscardColorNeon ();

        bodyColorButton.color = new Color32 (255, 255, 255, 200);
        wheelColorButton.color = new Color32 (255, 255, 255, 200);
        neonColorButton.color = new Color32 (255, 255, 255, 200);

        bodyColorText.color = new Color32 (255, 255, 255, 200);
        wheelColorText.color = new Color32 (255, 255, 255, 200);
        neonColorText.color = new Color32 (255, 255, 255, 200);
    }

    // Revert Body Color
    public void ZZZ_DiscardBodyColor () {
        // Single-part version of ZZZ_DiscardAllColors.
        ColorPickerOnCarScript.DiscardColorBody ();

        bodyColorButton.color = new Color32 (255, 255, 255, 200);
        bodyColorText.color = new Color32 (255, 255, 255, 200);
    }

    // Revert Wheel Color
    public void ZZZ_DiscardWheelColor () {
        ColorPickerOnCarScript.DiscardColorWheel ();

        wheelColorButton.color = new Color32 (255, 255, 255, 200);
        wheelColorText.color = new Color32 (255, 255, 255, 200);
    }

    // Revert Neon Color
    public void ZZZ_DiscardNeonColor () {
        ColorPickerOnCarScript.DiscardColorNeon ();

        neonColorButton.color = new Color32 (255, 255, 255, 200);
        neonColorText.color = new Color32 (255, 255, 255, 200);
    }

    // Highlight the color buttons when a color has been picked
    public void ZZZZZZ_ActiveButtonBody () {
        // Full-alpha cyan stands out against the alpha 200 white that the discard methods restore.
        bodyColorButton.color = new Color32 (0, 255, 255, 255);
        bodyColorText.color = new Color32 (0, 255, 255, 255);
    }

    public void ZZZZZZ_ActiveButtonWheel () {
        wheelColorButton.color = new Color32 (0, 255, 255, 255);
        wheelColorText.color = new Color32 (0, 255, 255, 255);
    }

    public void ZZZZZZ_ActiveButtonNeon () {
        neonColorButton.color = new Color32 (0, 255, 255, 255);
        neonColorText.color = new Color32 (0, 255, 255, 255);
    }

}
