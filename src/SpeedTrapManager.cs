/*
 * Manages the speed traps in the scene. It keeps a saved completion array sized to the trap list,
 * hides traps already completed and shows the result panels that SpeedTrap calls into. A fail
 * shows the player's speed, switches to the required speed after three seconds and hides itself
 * three seconds later, without pausing. A pass freezes time and audio and holds the reward and
 * trap ID until GetReward or a completed double-reward ad pays out through SaveManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SpeedTrapManager : MonoBehaviour
{
    /// <summary>
    /// Speed Trap MANAGER
    /// </summary>
    public static SpeedTrapManager Instance { get; set; }

    [Header("All Speed Traps")]
    public GameObject[] speedTraps;


    [Header("Canvas player controls")]
    public GameObject hudPanel;
    public GameObject controllerButtonsPanel;

    [Header("Canvas SpeedTraps Parent")]
    public GameObject speedTrapCanvas;

    [Header("Canvas Fail UI elements")]
    public GameObject failPanel;
    public Image failPanelImage;
    public Text CameraText;
    public Text failCarSpeedText;

    [Header("Canvas Success UI elements")]
    public GameObject successPanel;
    public Text successCarSpeedText;
    public Text RewardMoneyText;
    public Text RewardText;
    public Text RewardX2Text;

    [Header("Main Camera")]
    public Camera mainSceneCamera;

    private int activeSpeedTrapReward;
    private int activeSpeedTrapId;

    int[] tempArray;

    // Use this for initialization
    void Awake()
    {
        Instance = this;

        // A zero flag means the array was never built; it is created with one zero per trap, and
        // the flag is set to a nonzero value so later loads keep progress.
        if (SaveManager.Instance.state.speedTrapsInitialized == 0)
        {
            SaveManager.Instance.state.speedTrapChallenge = new int[speedTraps.Length];

            for (int i = 0; i < speedTraps.Length; i++)
            {
                SaveManager.Instance.state.speedTrapChallenge[i] = 0;
            }

            SaveManager.Instance.state.speedTrapsInitialized = 3; //not 0

        }

    }

    void Start()
    {
        // When the trap count has changed, saved entries are copied by index into an array of the
        // new size and new slots stay zero; with 4 saved entries and 6 traps, entries 0 to 3 carry
        // over.
        if (SaveManager.Instance.state.speedTrapChallenge.Length != speedTraps.Length)
        {

            tempArray = SaveManager.Instance.state.speedTrapChallenge;
            SaveManager.Instance.state.speedTrapChallenge = new int[speedTraps.Length];

            for (int i = 0; i < speedTraps.Length; i++)
            {
                if (i < tempArray.Length)
                {
                    SaveManager.Instance.state.speedTrapChallenge[i] = tempArray[i];

                }
                else if (i > tempArray.Length )
                {
                    SaveManager.Instance.state.speedTrapChallenge[i] = 0;
                }
            }
        }

        // Completed traps start hidden so they can't be triggered again.
        for (int i = 0; i < speedTraps.Length; i++)
        {
            if (SaveManager.Instance.IsSpeedTrapChallengeCompleted(i))
            {
                speedTraps[i].SetActive(false);
            }
            else
            {
                speedTraps[i].SetActive(true);
            }
        }

        speedTrapCanvas.GetComponent<Canvas>().enabled = false;
    }

    public void ShowFailUI(float carspeed, float requiredSpeed)
    {
        failPanel.SetActive(true);
        successPanel.SetActive(false);

        // distanceUnits 0 shows km/h; any other value converts with 0.62, so 100 reads "100 KMH"
        // or "62 MPH".
        if (SaveManager.Instance.state.distanceUnits == 0)
        {
            CameraText.text = "YOUR SPEED:";
            CameraText.color = Color.white;

            // Red tint while the player's own speed is on screen; ChangeFailText switches it to a
            // dark tint.
            failPanelImage.color = new Color32(255, 0, 0, 150);
            failCarSpeedText.text = carspeed.ToString("F0") + " KMH";
        }
        else
        {
            CameraText.text = "YOUR SPEED:";
            CameraText.color = Color.white;

            failPanelImage.color = new Color32(255, 0, 0, 150);
            failCarSpeedText.text = (carspeed * 0.62f).ToString("F0") + " MPH";
        }

        speedTrapCanvas.GetComponent<Canvas>().enabled = true;

        //Change Text after 3 sec
        StartCoroutine(ChangeFailText(requiredSpeed, 3f));
    }

    /// <summary>
    /// Runs on scaled time. After the delay it shows the required speed in green, then Invoke hides
    /// the canvas 3 seconds later, so a failed pass stays on screen for about 6 seconds.
    /// </summary>
    System.Collections.IEnumerator ChangeFailText(float requiredSpeed, float delay)
    {
        yield return new WaitForSeconds(delay);

        if (SaveManager.Instance.state.distanceUnits == 0)
        {
            CameraText.text = "REQUIRED SPEED:";
            CameraText.color = Color.green;

            failPanelImage.color = new Color32(0, 0, 0, 150);
            failCarSpeedText.text = requiredSpeed.ToString("F0") + " KMH";
        }
        else
        {
            CameraText.text = "REQUIRED SPEED:";
            CameraText.color = Color.green;

            failPanelImage.color = new Color32(0, 0, 0, 150);
            failCarSpeedText.text = (requiredSpeed * 0.62f).ToString("F0") + " MPH";
        }

        Invoke("HideFailUI", 3f);
    }

    public void HideFailUI()
    {
        speedTrapCanvas.GetComponent<Canvas>().enabled = false;
    }

    /// <summary>
    /// Stores the reward and trap ID because GetReward and GetRewardx2 take no arguments; a reward
    /// of 5000 shows as "$ 5,000" and "$ 10,000".
    /// </summary>
    public void ShowSuccesUI(float carspeed, int challengeReward, int id)
    {
        successPanel.SetActive(true);
        failPanel.SetActive(false);

        RewardText.text = "$ " + challengeReward.ToString("###,###,###,###");
        RewardX2Text.text = "$ " + (challengeReward * 2).ToString("###,###,###,###");

        speedTrapCanvas.GetComponent<Canvas>().enabled = true;

        // Time and audio stay frozen until GetReward or a completed ad in VideoCompleteCash sets
        // them back.
        AudioListener.pause = true;
        Time.timeScale = 0f;

        activeSpeedTrapReward = challengeReward;
        activeSpeedTrapId = id;
    }

    public void GetReward()
    {
        SaveManager.Instance.SpeedTrapChallengeCompleted(activeSpeedTrapReward, activeSpeedTrapId);

        speedTrapCanvas.GetComponent<Canvas>().enabled = false;
        AudioListener.pause = false;
        Time.timeScale = 1f;
        FloatingTextManager.Instance.ShowMoneyFloatingText(activeSpeedTrapReward);

        // Checked after recording, so the achievement appears once the saved total reaches the
        // number of traps in this scene.
        if (SaveManager.Instance.state.speedTrapsCompletedTotal >= speedTraps.Length)
        {
            AchievementDisplayGamePlay.Instance.ShowAchievementSpeedTrapsAll();
        }
    }

    /// <summary>
    /// With no network or no ready video, only the unavailable window opens; the success panel and
    /// frozen time remain, so GetReward can still be used.
    /// </summary>
    public void GetRewardx2()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("GetDoubleReward >>>>> NO INTERNET");
            VideoUnavailableUIWindow.Instance.ShowWindow();
        }
        else
        {
            if (Advertisements.Instance.IsRewardVideoAvailable())
            {
                Advertisements.Instance.ShowRewardedVideo(VideoCompleteCash);

            }
            else
            {
                VideoUnavailableUIWindow.Instance.ShowWindow();
            }
        }

       
    }

    private void VideoCompleteCash(bool completed)
    {
        if (completed)
        {
            // The stored reward is doubled in place, so the saved payout and the floating text
            // both use the doubled value, for example 5000 becoming 10000.
            activeSpeedTrapReward = activeSpeedTrapReward * 2;

            SaveManager.Instance.SpeedTrapChallengeCompleted(activeSpeedTrapReward, activeSpeedTrapId);

            speedTrapCanvas.GetComponent<Canvas>().enabled = false;
            AudioListener.pause = false;
            Time.timeScale = 1f;
            FloatingTextManager.Instance.ShowMoneyFloatingText(activeSpeedTrapReward);

            if (SaveManager.Instance.state.speedTrapsCompletedTotal >= speedTraps.Length)
            {
                AchievementDisplayGamePlay.Instance.ShowAchievementSpeedTrapsAll();
            }
            PauseMenu.Instance.UnpauseGame();
        }
    }
       

    /// <summary>
    /// id must index speedTraps; SpeedTrap calls this with its own SpeedTrapId right after a pass.
    /// </summary>
    public void HideSpeedTrap(int id)
    {
        speedTraps[id].SetActive(false);
    }

}
