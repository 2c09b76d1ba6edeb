/*
 * Connects the dashboard HUD and the pause-menu settings to the vehicle physics settings and the
 * save data. On Start it reads each saved preference and replays it through the same setter the
 * buttons use, so the highlight colours, RCC settings and saved state all agree. Each frame Update
 * copies speed, gear, NoS and fuel from the active player vehicle into fields, and LateUpdate
 * formats those fields into the speed and gear labels. The drift window is a confirm dialog:
 * SetBehaviorType wires its OK button to the opposite mode, which saves the choice and restarts
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;

// this part is connecting all the UI buttons with their respective actions in the code
public class UIDashboardInputs : MonoBehaviour
{

    // get an instance for it
    public static UIDashboardInputs Instance { get; set; }

    private RCC_Settings RCCSettingsInstance;
    /// <summary>
    /// Looks up RCC_Settings.Instance on first use and caches it; LateUpdate and the two Enable
    /// methods read settings through this property, while the other setters use
    /// RCC_Settings.Instance directly.
    /// </summary>
    private RCC_Settings RCCSettings
    {
        get
        {
            if (RCCSettingsInstance == null)
            {
                RCCSettingsInstance = RCC_Settings.Instance;
            }
            return RCCSettingsInstance;
        }
    }

    [Header("Canvas > HUD Panel")]
    public Image AccelerationImage;
    public Text GearLabel;
    public Text SpeedLabel;
    /// <summary>
    /// KMH, Gear, direction, changingGear and NGear are written by GetValues in Update and read by
    /// LateUpdate in the same frame; when GetValues returns early they keep the last values read.
    /// </summary>
    internal float KMH;
    public Text KMHLabel;
    internal float Gear;
    /// <summary>
    /// Starts at 1 so the gear label shows a forward gear rather than R before any vehicle has been
    /// read.
    /// </summary>
    internal int direction = 1;
    internal bool changingGear;
    internal bool NGear;
    [Header("NOS")]
    public GameObject nosButton;
    public Image nosFillImage;
    [Header("Canvas > HUD Panel | Fuel")]
    public Slider fuelSlider;

    [Header("Canvas > Pause Menu | Player Money/Gold")]
    public Text totalMoneyTextUI;
    public Text totalGoldTextUI;

    [Header("Canvas > Pause Menu | Player Preference Car Control")]
    public Image controls0;
    public Image controls1;
    public Image controls2;

    [Header("Graphics Quality")]
    public Image qualityLow;
    public Image qualityMedium;
    public Image qualityHigh;

    [Header("Canvas > Pause Menu | Volume")]
    public Slider volumeSlider;

    [Header("Canvas > Pause Menu | Distance")]
    public Slider viewDistanceSlider;

    [Header("Canvas > Pause Menu | Toggles")]
    public Toggle particlesToggle;
    public Toggle skidmarksToggle;

    [Header("MainCameraFrom Scene")]
    public Camera MainCamera;

    [Header("Directional Light from Scene")]
    public Light directionalLight;

    [Header("Canvas > Pause Menu | Gear Shifting")]
    public Image automaticGear;
    public Image manualGear;

    [Header("Canvas > Controller Buttons | Gear Up/Down Buttons")]
    public Button gearUpButton;
    public Button gearDownButton;

    [Header("Canvas > Pause Menu | Gear Shifting")]
    public Image kmhButton;
    public Image mphButton;

    [Header("Drift Behavior Button")]
    public Button driftButton;
    public Text driftBehaviorText;
    public GameObject driftWindowCanvas;
    public Text driftWindowTitleText;
    public Button okDriftWindowButton;
    public GameObject slowMotionButton;

    void Awake()
    {
        // Set in Awake so other scripts can reach this instance from their own Start onward; a
        // second copy in the scene would replace it.
        Instance = this;
    }

    /// <summary>
    /// Each Set call also writes the same index back through SaveManager, so restoring a preference
    /// re-saves it; a saved value outside the listed cases leaves that setting and its buttons
    /// untouched.
    /// </summary>
    void Start()
    {
        // get saved controls from last session
        if (SaveManager.Instance.state.carControls == 0)
        {
            SetMobileController(0);
        }
        else if (SaveManager.Instance.state.carControls == 1)
        {
            SetMobileController(1);
        }
        else if (SaveManager.Instance.state.carControls == 2)
        {
            SetMobileController(2);
        }

        // get saved graphics quality from last session
        if (SaveManager.Instance.state.qualityGraphics == 0)
        {
            // Only quality levels 0, 2 and 5 are restored; each one also resets the particle and
            // skidmark toggles and sets and saves the view distance for that preset.
            SetGraphicsQuality(0);
        }
        else if (SaveManager.Instance.state.qualityGraphics == 2)
        {
            SetGraphicsQuality(2);
        }
        else if (SaveManager.Instance.state.qualityGraphics == 5)
        {
            SetGraphicsQuality(5);
        }

        // get saved transmission from last session
        if (SaveManager.Instance.state.transmissionType == 0)
        {
            SetAutomaticTransmission(0);
        }
        else if (SaveManager.Instance.state.transmissionType == 1)
        {
            SetAutomaticTransmission(1);
        }

        // get saved distance units from last session
        if (SaveManager.Instance.state.distanceUnits == 0)
        {
            SetUnits(0);
        }
        else if (SaveManager.Instance.state.distanceUnits == 1)
        {
            SetUnits(1);
        }

        // get saved money and gold amounts from last session
        UpdateMoneyText();

        // get saved volume level for sound effects only
        if (PlayerPrefs.HasKey("VolumeSlider"))
        {
            // The volume comes from PlayerPrefs, not SaveManager; without the key the slider
            // simply takes the current listener volume, so the two always start equal.
            AudioListener.volume = PlayerPrefs.GetFloat("VolumeSlider");
            volumeSlider.value = AudioListener.volume;
        }
        else
        {
            volumeSlider.value = AudioListener.volume;
        }

        // get saved drift behavior type from last session
        if (SaveManager.Instance.state.carBehaviorType == 0)
        {
            // Behavior type 0 is shown as SIMULATOR and keeps the slow motion button, while 1 is
            // shown as DRIFT and hides it.
            driftBehaviorText.text = "SIMULATOR";
            driftBehaviorText.color = Color.green;
            slowMotionButton.SetActive(true);
        }
        else if (SaveManager.Instance.state.carBehaviorType == 1)
        {
            driftBehaviorText.text = "DRIFT";
            driftBehaviorText.color = Color.red;
            slowMotionButton.SetActive(false);
        }

        // The dialog is hidden by disabling its Canvas component, not the GameObject, so the
        // object and its button stay active; ShowWindow-style code elsewhere in this class only
        // re-enables the component.
        driftWindowCanvas.GetComponent<Canvas>().enabled = false;
    }


    void Update()
    {
        GetValues();
    }

    /// <summary>
    /// Reads the active player vehicle only when one exists, it can be controlled and it is not
    /// under an external controller. RPM fills the bar against a 7000 ceiling, so 3500 RPM gives a
    /// half-filled bar.
    /// </summary>
    void GetValues()
    {
        // if there is no active player vehicle, return.
        if (!RCC_SceneManager.Instance.activePlayerVehicle)
            return;

        // if active player vehicle can't be controlled, return.
        if ((!RCC_SceneManager.Instance.activePlayerVehicle.canControl) || RCC_SceneManager.Instance.activePlayerVehicle.externalController)
            return;

        // Get Speed and RPM from active player vehicle.
        AccelerationImage.fillAmount = RCC_SceneManager.Instance.activePlayerVehicle.engineRPM / 7000f;
        KMH = RCC_SceneManager.Instance.activePlayerVehicle.speed;
        direction = RCC_SceneManager.Instance.activePlayerVehicle.direction;
        Gear = RCC_SceneManager.Instance.activePlayerVehicle.currentGear;
        changingGear = RCC_SceneManager.Instance.activePlayerVehicle.changingGear;
        NGear = RCC_SceneManager.Instance.activePlayerVehicle.NGear;

        // NoS is treated as a 0–100 amount, so a value of 40 fills the NoS image to 0.4.
        if (nosFillImage)
            nosFillImage.fillAmount = RCC_SceneManager.Instance.activePlayerVehicle.NoS / 100f;

        // The slider shows the fuel remaining as a fraction of capacity, for example 30 of 60
        // gives 0.5.
        if (fuelSlider)
            fuelSlider.value = RCC_SceneManager.Instance.activePlayerVehicle.fuelTank / RCC_SceneManager.Instance.activePlayerVehicle.fuelTankCapacity / 1f;
    }

    /// <summary>
    /// Runs after every Update, so it formats the values GetValues captured this frame; both labels
    /// must be assigned for the speed text to change.
    /// </summary>
    void LateUpdate()
    {
        // if there is a player controlled vehicle, read inputs and show on UIs.
        if (RCC_SceneManager.Instance.activePlayerVehicle)
        {
            // Converts KM/H to MPH if KM button is pressed
            if (KMHLabel && SpeedLabel)
            {
                // The unit comes from RCC settings, which SetUnits changes, so switching units
                // takes effect on the next frame.
                if (RCCSettings.units == RCC_Settings.Units.KMH)
                {
                    SpeedLabel.text = KMH.ToString("0");
                    KMHLabel.text = "KMH";
                }
                else
                {
                    // Converts with a factor of 0.62 and rounds to a whole number, so 100 km/h
                    // shows as 62 MPH.
                    SpeedLabel.text = (KMH * .62f).ToString("0");
                    KMHLabel.text = "MPH";
                }
            }

            // Sets up the direction of gear number
            if (GearLabel)
            {
                // Gear is zero-based, so gear 0 shows "1"; any direction other than 1 shows R, and
                // neutral or a gear change in progress shows N.
                if (!NGear && !changingGear)
                    GearLabel.text = direction == 1 ? ((int)Gear + 1).ToString("0") : ("R");
                else
                    GearLabel.text = "N";
            }
        }
    }

    // change the mobile controls as player selects them
    public void SetMobileController(int index)
    {
        // Indexes 0 to 2 select a control scheme, mark its button with the opaque blue highlight,
        // grey out the other two and save the choice; any other index besides 3 does nothing.
        switch (index)
        {
            case 0:
                RCC.SetMobileController(RCC_Settings.MobileController.TouchScreen);
                controls0.color = new Color32(0, 151, 201, 255);
                controls1.color = new Color32(75, 75, 75, 170);
                controls2.color = new Color32(75, 75, 75, 170);

                SaveManager.Instance.PlayerPreferenceCarControls(index);
                break;
            case 1:
                RCC.SetMobileController(RCC_Settings.MobileController.SteeringWheel);
                controls0.color = new Color32(75, 75, 75, 170);
                controls1.color = new Color32(0, 151, 201, 255);
                controls2.color = new Color32(75, 75, 75, 170);

                SaveManager.Instance.PlayerPreferenceCarControls(index);
                break;
            case 2:
                RCC.SetMobileController(RCC_Settings.MobileController.Gyro);
                controls0.color = new Color32(75, 75, 75, 170);
                controls1.color = new Color32(75, 75, 75, 170);
                controls2.color = new Color32(0, 151, 201, 255);

                SaveManager.Instance.PlayerPreferenceCarControls(index);
                break;
            // Joystick is applied to RCC only; no button is highlighted and the choice is not
            // saved, so Start will not restore it.
            case 3:
                RCC.SetMobileController(RCC_Settings.MobileController.Joystick);
                break;
        }
    }

    public void SetAutomaticTransmission(int index)
    {
        // Automatic (0) hides the gear up and down buttons and manual (1) shows them, so the
        // on-screen controls match the gearbox mode; the choice is saved in both cases.
        switch (index)
        {
            case 0:
                RCC_Settings.Instance.useAutomaticGear = true;
                automaticGear.color = new Color32(0, 151, 201, 255);
                manualGear.color = new Color32(75, 75, 75, 170);
                gearUpButton.gameObject.SetActive(false);
                gearDownButton.gameObject.SetActive(false);

                SaveManager.Instance.PlayerPreferenceTransmissionType(index);
                break;
            case 1:
                RCC_Settings.Instance.useAutomaticGear = false;
                automaticGear.color = new Color32(75, 75, 75, 170);
                manualGear.color = new Color32(0, 151, 201, 255);
                gearUpButton.gameObject.SetActive(true);
                gearDownButton.gameObject.SetActive(true);

                SaveManager.Instance.PlayerPreferenceTransmissionType(index);
                break;
        }
    }

    public void SetUnits(int index)
    {
        // Index 0 is KMH and 1 is MPH; the unit also decides how LateUpdate labels the speed.
        switch (index)
        {
            case 0:
                RCC.SetUnits(RCC_Settings.Units.KMH);
                kmhButton.color = new Color32(0, 151, 201, 255);
                mphButton.color = new Color32(75, 75, 75, 170);

                SaveManager.Instance.PlayerPreferenceDistanceUnits(index);
                break;
            case 1:
                RCC.SetUnits(RCC_Settings.Units.MPH);
                kmhButton.color = new Color32(75, 75, 75, 170);
                mphButton.color = new Color32(0, 151, 201, 255);

                SaveManager.Instance.PlayerPreferenceDistanceUnits(index);
                break;
        }
    }

    public void UpdateMoneyText()
    {
        // Amounts above 50 get thousands separators, for example 1234567 becomes "1,234,567";
        // smaller amounts, including 0, use plain ToString, since the "#" pattern renders 0 as an
        // empty string.
        if (SaveManager.Instance.state.gold > 50)
        {
            totalGoldTextUI.text = SaveManager.Instance.state.gold.ToString("###,###,###,###");
        }
        else
        {
            totalGoldTextUI.text = SaveManager.Instance.state.gold.ToString();
        }
        if (SaveManager.Instance.state.money > 50)
        {
            totalMoneyTextUI.text = SaveManager.Instance.state.money.ToString("###,###,###,###");
        }
        else
        {
            totalMoneyTextUI.text = SaveManager.Instance.state.money.ToString();
        }
    }

    // RCC car repair and flips over
    public void RepairCar()
    {
        // Acts on whichever vehicle is the active player vehicle at the time of the call.
        RCC_Customization.Repair(RCC_SceneManager.Instance.activePlayerVehicle);
    }
    public void ResetCar()
    {
        // Resets the active player vehicle through its own ResetCarFenvira method.
        RCC_SceneManager.Instance.activePlayerVehicle.ResetCarFenvira();
    }

    public void SetGraphicsQuality(int index)
    {
        // The index is passed straight to Unity as the quality level, so only 0, 2 and 5 are
        // handled. Low turns particles and skidmarks off with a 150 view distance, while medium
        // and high turn them on with 350 and 500.
        switch (index)
        {
            case 0:
                QualitySettings.SetQualityLevel(index);
                qualityLow.color = new Color32(0, 170, 1, 255);
                qualityMedium.color = new Color32(170, 170, 170, 170);
                qualityHigh.color = new Color32(170, 170, 170, 170);

                SaveManager.Instance.PlayerPreferenceGraphicsQuality(index);

                RCC_Settings.Instance.dontUseAnyParticleEffects = true;
                RCC_Settings.Instance.dontUseSkidmarks = true;
                particlesToggle.isOn = false;
                skidmarksToggle.isOn = false;
                // This also saves 150 as the camera view distance, so choosing a quality preset
                // replaces any distance the player set before.
                SetViewDistanceSlider(150f);
                break;
            case 2:
                QualitySettings.SetQualityLevel(index);
                qualityLow.color = new Color32(170, 170, 170, 170);
                qualityMedium.color = new Color32(0, 120, 204, 255);
                qualityHigh.color = new Color32(170, 170, 170, 170);

                SaveManager.Instance.PlayerPreferenceGraphicsQuality(index);

                RCC_Settings.Instance.dontUseAnyParticleEffects = false;
                RCC_Settings.Instance.dontUseSkidmarks = false;
                particlesToggle.isOn = true;
                skidmarksToggle.isOn = true;
                SetViewDistanceSlider(350f);
                break;
            case 5:
                QualitySettings.SetQualityLevel(index);
                qualityLow.color = new Color32(170, 170, 170, 170);
                qualityMedium.color = new Color32(170, 170, 170, 170);
                qualityHigh.color = new Color32(170, 0, 0, 255);

                SaveManager.Instance.PlayerPreferenceGraphicsQuality(index);

                RCC_Settings.Instance.dontUseAnyParticleEffects = false;
                RCC_Settings.Instance.dontUseSkidmarks = false;
                particlesToggle.isOn = true;
                skidmarksToggle.isOn = true;
                SetViewDistanceSlider(500f);
                break;
        }
    }

    public void VolumeController()
    {
        // Called from the volume slider; the new level is applied at once and stored under the
        // same key Start reads.
        AudioListener.volume = volumeSlider.value;
        PlayerPrefs.SetFloat("VolumeSlider", AudioListener.volume);
    }

    public void SetViewDistanceSlider(float value)
    {
        // Used when code sets the distance: the slider is moved first and the camera's far clip
        // plane copies it, so both stay in step, and the value is saved.
        viewDistanceSlider.value = value;
        MainCamera.farClipPlane = viewDistanceSlider.value;
        SaveManager.Instance.PlayerPreferenceCameraViewDistance(value);
    }

    public void ViewDistanceController() // MainCamera
    {
        // Used when the player drags the slider: the camera's far clip plane and the saved
        // distance follow the slider's current value.
        MainCamera.farClipPlane = viewDistanceSlider.value;
        SaveManager.Instance.PlayerPreferenceCameraViewDistance(viewDistanceSlider.value);
    }

    public void SetParticlesEffectsToggle(Toggle toggle)
    {
        // The RCC flag means "don't use", so it is the inverse of the toggle: on enables particles
        // and off disables them.
        if (toggle.isOn)
        {
            RCC_Settings.Instance.dontUseAnyParticleEffects = false;
        }
        else
        {
            RCC_Settings.Instance.dontUseAnyParticleEffects = true;
        }
    }

    public void SetSkidmarksToggle(Toggle toggle)
    {
        if (toggle.isOn)
        {
            // Same inverted flag as particles: a checked toggle clears dontUseSkidmarks.
            RCC_Settings.Instance.dontUseSkidmarks = false;
        }
        else
        {
            RCC_Settings.Instance.dontUseSkidmarks = true;
        }
    }

    public void SetShadowsToggle(Toggle toggle)
    {
        if (toggle.isOn)
        {
            // Switches the directional light between soft shadows and none; this setting is not
            // saved here, so it is not restored by Start.
            directionalLight.shadows = LightShadows.Soft;
        }
        else
        {
            directionalLight.shadows = LightShadows.None;
        }
    }

    // change drift behavior
    public void SetBehaviorType()
    {
        // Clears earlier handlers first so that opening the dialog several times leaves only one
        // action on OK, the one for the current mode.
        okDriftWindowButton.onClick.RemoveAllListeners();
        if (SaveManager.Instance.state.carBehaviorType == 0)
        {
            driftWindowCanvas.GetComponent<Canvas>().enabled = true;
            driftWindowTitleText.text = "Enable DRIFT mode?";
            okDriftWindowButton.onClick.AddListener(() => EnableDriftMode());
        }
        else if (SaveManager.Instance.state.carBehaviorType == 1)
        {
            driftWindowCanvas.GetComponent<Canvas>().enabled = true;
            driftWindowTitleText.text = "Enable SIMULATOR mode?";
            okDriftWindowButton.onClick.AddListener(() => EnableCustomMode());
        }
    }

    public void EnableDriftMode()
    {
        // Saves behavior type 1, which Start reads back as DRIFT, and then restarts the scene so
        // the new behavior is loaded.
        RCCSettings.behaviorType = RCC_Settings.BehaviorType.Drift;
        SaveManager.Instance.PlayerPreferenceCarBehaviorType(1);
        FenviraLoadLevel.Instance.RestartSceneWithBar();
    }

    public void EnableCustomMode()
    {
        RCCSettings.behaviorType = RCC_Settings.BehaviorType.Custom;
        // Saves 0, the value Start shows as SIMULATOR, while RCC is set to the Custom behavior
        // type.
        SaveManager.Instance.PlayerPreferenceCarBehaviorType(0);
        FenviraLoadLevel.Instance.RestartSceneWithBar();
    }

    public void CloseDriftWindow()
    {
        // Only hides the dialog; the listener added by SetBehaviorType stays until the next
        // SetBehaviorType call removes it.
        driftWindowCanvas.GetComponent<Canvas>().enabled = false;
    }
}
