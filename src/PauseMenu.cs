/*
 * Toggles pause with Escape or the public methods. Pausing shows the pause screen, hides the HUD
 * and controls, pauses all audio, stops scaled time, and refreshes the distance text and the
 * car-unlock display. Unpausing undoes all of these except the two displays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public static PauseMenu Instance{get; set;}

    public GameObject hudPanel;
    public GameObject controllerButtons;
    public GameObject pauseScreen;
    public bool isPaused;

    [Header ("Total Distance Travelled by Player")]
    public Text totalDistanceTravelledText;

    private void Awake() 
    {
        Instance = this;
    }


     // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale is global and persists across scene loads, so this clears a pause left
        // over from a previous scene.
        Time.timeScale = 1f;
        isPaused = false;

    }

 
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if(isPaused)
            {
                UnpauseGame();
            }
            else
            {
                PauseGame();
            }    
        }   
    }

    public void PauseGame()
    {
        isPaused = true;
        UpdateDistanceUnits ();
        pauseScreen.SetActive(true);
        hudPanel.SetActive(false);
        controllerButtons.SetActive(false);
        AudioListener.pause = true;
        Time.timeScale = 0f;
        RefreshKmOnPauseMenu ();
    }

    public void UnpauseGame()
    {
        isPaused = false;
        Time.timeScale = 1f;
        pauseScreen.SetActive(false);
        hudPanel.SetActive(true);
        controllerButtons.SetActive(true);
        AudioListener.pause = false;

    }

    public void RefreshKmOnPauseMenu ()
    {
        UnlockNewCarManager.Instance.UpdateCarToUnlock ();
    }

    /// <summary>
    /// Pauses sound only and leaves the time scale and panels unchanged.
    /// </summary>
    public void PauseAudioListener()
    {
        AudioListener.pause = true;
    }

     public void UpdateDistanceUnits ()
    {
        if (SaveManager.Instance.state.distanceUnits == 0) // 0= km
        {
            // The stored distance is divided by 1000, so 2500 shows as 2.50 KM. Any other unit
            // setting shows it as 1.55 MI.
            totalDistanceTravelledText.text = (SaveManager.Instance.state.distanceTravelled / 1000).ToString ("f2") + " KM";
        }

        // 1= miles
        else totalDistanceTravelledText.text = (SaveManager.Instance.state.distanceTravelled / 1000 * 0.62f).ToString ("f2") + " MI";
    }

}
