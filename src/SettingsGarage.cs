/*
 * Applies and stores the garage settings screen. Start reads the saved control scheme, graphics
 * level, transmission and units from SaveManager and replays each through its Set method. This
 * keeps the vehicle settings, the highlighted button and the saved value in agreement. The handled
 * cases highlight the chosen button in blue (0, 151, 201) and dim the others to translucent grey
 * before saving the index. Volume is kept apart in PlayerPrefs under "VolumeSlider" and applied to
 * AudioListener.
 */
using UnityEngine;
using BeautifulTransitions.Scripts.Transitions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsGarage : MonoBehaviour 
{
	/// <summary>
	/// Cache for the RCCSettings property, filled from RCC_Settings.Instance on first read.
	/// </summary>
	private RCC_Settings RCCSettingsInstance;
	 
	[Header ("Canvas > Pause Menu | Player Preference Car Control")]
	public Image controls0;
	public Image controls1;
	public Image controls2;	

	[Header ("Graphics Quality")]
	public Image qualityLow;
	public Image qualityMedium;
	public Image qualityHigh;

	[Header ("Canvas > Pause Menu | Gear Shifting")]
	public Image automaticGear;
	public Image manualGear;

	[Header ("Canvas > Pause Menu | Units")]
	public Image kmhButton;
	public Image mphButton;


	[Header ("Canvas > Pause Menu | Volume")]
	public Slider volumeSlider;

	/// <summary>
	/// Assigned in Awake, so other scripts can reach this screen from their own Start.
	/// </summary>
	public static SettingsGarage Instance{ get; set;}

	private RCC_Settings RCCSettings
	{
		get
		{
			if (RCCSettingsInstance == null)
				RCCSettingsInstance = RCC_Settings.Instance;

			return RCCSettingsInstance;
		}
	}
	void Awake()
	{
		Instance = this;
	}

	void Start () 
	{
		// A saved value outside 0 to 2 leaves the controller and button colors unchanged. The same
		// holds below for the other settings.
		if(SaveManager.Instance.state.carControls == 0)
		{
			SetMobileController(0);
		}

		else if(SaveManager.Instance.state.carControls == 1)
		{
			SetMobileController(1);
		}

		else if(SaveManager.Instance.state.carControls == 2)
		{
			SetMobileController(2);
		}
		
		// Graphics levels are quality-setting indices 0, 2 and 5, not 0 to 2. Only these three
		// values are restored.
		if(SaveManager.Instance.state.qualityGraphics == 0)
		{
			SetGraphicsQuality(0);
		}
		else if(SaveManager.Instance.state.qualityGraphics == 2)
		{
			SetGraphicsQuality(2);
		}				
		else if(SaveManager.Instance.state.qualityGraphics == 5)
		{
			SetGraphicsQuality(5);
		}

		if(SaveManager.Instance.state.transmissionType == 0)
		{
			SetAutomaticTransmission(0);
		}
		else if(SaveManager.Instance.state.transmissionType == 1)
		{
			SetAutomaticTransmission(1);
		}

		if(SaveManager.Instance.state.distanceUnits == 0)
		{
			SetUnits(0);
		}
		else if(SaveManager.Instance.state.distanceUnits == 1)
		{
			SetUnits(1);
		}

		//update slider value and volume accordingly
		if(PlayerPrefs.HasKey("VolumeSlider"))
		{
			//set volume equal to current slider value updated in PlayerPrefs
			AudioListener.volume = PlayerPrefs.GetFloat("VolumeSlider");

			// With a saved volume, the listener is set first and the slider is copied from it.
			// Without one, the slider shows the listener's current volume.
			volumeSlider.value = AudioListener.volume;
		}	

		else
		{
			volumeSlider.value = AudioListener.volume;
		}	
	}
	
	/// <summary>
	/// Sets the type of mobile controller.
	/// Called from "UI Button OnClick" class.
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetMobileController (int index) 
	{
		// Case 3 only switches the controller. No button is highlighted and nothing is saved, so
		// Start cannot replay that choice.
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
			case 3:
			RCC.SetMobileController(RCC_Settings.MobileController.Joystick);	
				break;
			
		}
	}

	/// <summary>
	/// Sets the automatic transmission.
	/// Called from "UI Button OnClick" class.
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetAutomaticTransmission(int index)
	{
		switch (index) 
		{
		case 0:
			// Writes the shared RCC_Settings field directly. Index 0 is automatic and 1 is manual;
			// any other index does nothing.
			RCC_Settings.Instance.useAutomaticGear = true;
			automaticGear.color = new Color32(0, 151, 201, 255);
			manualGear.color = new Color32(75, 75, 75, 170);
			SaveManager.Instance.PlayerPreferenceTransmissionType(index);
			break;
		case 1:
			RCC_Settings.Instance.useAutomaticGear = false;
			automaticGear.color = new Color32(75, 75, 75, 170);
			manualGear.color = new Color32(0, 151, 201, 255);
			SaveManager.Instance.PlayerPreferenceTransmissionType(index);
			break;
		}
	}

	public void SetUnits(int index)
	{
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
		// Runs for every index, even one that matched no case, so the garage readout is refreshed
		// from the current units.
		GarageManager.Instance.UpdateDistanceUnits();
	}

	/// <summary>
	/// Sets the graphics quality (through Quality Settings).
	/// Called from "UI Button OnClick" class.
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetGraphicsQuality (int index) 
	{
		switch(index)
		{
			case 0:
				// Passing true applies expensive changes, such as anti-aliasing, at once.
				QualitySettings.SetQualityLevel(index, true);
				qualityLow.color = new Color32(0, 151, 201, 255);
				qualityMedium.color = new Color32(75, 75, 75, 170);
				qualityHigh.color = new Color32(75, 75, 75, 170);
				SaveManager.Instance.PlayerPreferenceGraphicsQuality(index);
				// Only the lowest level turns off particle effects and skidmarks. Levels 2 and 5
				// turn them back on.
				RCC_Settings.Instance.dontUseAnyParticleEffects = true;
				RCC_Settings.Instance.dontUseSkidmarks = true;
				break;
			case 2:
				QualitySettings.SetQualityLevel(index, true);
				qualityLow.color = new Color32(75, 75, 75, 170);
				qualityMedium.color = new Color32(0, 151, 201, 255);
				qualityHigh.color = new Color32(75, 75, 75, 170);
				SaveManager.Instance.PlayerPreferenceGraphicsQuality(index);
				RCC_Settings.Instance.dontUseAnyParticleEffects = false;
				RCC_Settings.Instance.dontUseSkidmarks = false;
				break;
			case 5:
				QualitySettings.SetQualityLevel(index, true);
				qualityLow.color = new Color32(75, 75, 75, 170);
				qualityMedium.color = new Color32(75, 75, 75, 170);
				qualityHigh.color = new Color32(0, 151, 201, 255);
				SaveManager.Instance.PlayerPreferenceGraphicsQuality(index);
				RCC_Settings.Instance.dontUseAnyParticleEffects = false;
				RCC_Settings.Instance.dontUseSkidmarks = false;
			break;
		}
	}
	/// <summary>
	/// Meant for the slider's change event. Every change is written to PlayerPrefs, which Start
	/// reads back on the next load.
	/// </summary>
	public void VolumeController()
	{
		//set volume equal to current slider value
		AudioListener.volume = volumeSlider.value;

		//update value on PlayerPrefs for every change
		PlayerPrefs.SetFloat("VolumeSlider", AudioListener.volume);
	}
}
