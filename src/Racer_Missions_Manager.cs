/*
 * Runs one-on-one races against an AI car. A start zone opens the start panel. StartMission places
 * the player and one chosen AI car at the mission's markers and plays a cinematic. StartCountDown
 * then runs a timed countdown that hands both cars control. The finish and fail panels freeze time
 * and audio until a claim, retry or quit handler restores them, and the claim handlers record
 * completion through SaveManager. A per-mission completion array in the save state is created or
 * resized on load, and activeMissionID and activeAIRacerID carry the current race from one call to
 * the next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Racer_Missions_Manager : MonoBehaviour
{
    /// <summary>
    /// RACER MANAGER
    /// </summary>

    public static Racer_Missions_Manager Instance { get; set; }



    [Header("Empty GameObjects Start Positions")]
    public Transform[] startPositionPlayer;
    public Transform[] startPositionAICar;

    /// <summary>
    /// The arrays under this header, the two start position arrays and missionReward are all
    /// indexed by the same mission ID, so their lengths and order must line up.
    /// </summary>
    [Header("Racer Missions Details")]
    [Space(40)]
    public GameObject[] racerMissionsStart;
    public GameObject[] racerMissions;
    public GameObject[] racerFinishLine;
    public RCC_AIWaypointsContainer[] waypointsContainer;
    /// <summary>
    /// Reward per mission ID; the double-reward path pays twice this amount.
    /// </summary>
    [Space(40)]
    public int[] missionReward;


    /// <summary>
    /// AI cars are chosen by a separate AI racer ID, so any car here can be given any mission's
    /// waypoint container.
    /// </summary>
    [Space(40)]
    [Header("RCC Racer AI CAR from Hierarchy")]
    public RCC_CarControllerV3[] aiRacer;

    /// <summary>
    /// Parents of the racer, checkpoint and speed trap start markers; they are hidden while a race
    /// runs so no other challenge can open, and shown again on the fail, quit and claim paths.
    /// </summary>
    [Space(40)]
    public GameObject allRacersStarters;
    public GameObject allCheckpointsStarters;
    public GameObject allSpeedtrapStarters;

    [Space(40)]
    [Header("Canvas UI Racer Canvas")]
    public GameObject racerCanvas;

    [Header("Cinematic Camera Fenvira")]
    [Space(40)]
    public GameObject cinematicCameraFenvira;

    [Header("Start")]
    public GameObject StartMissionContainer;
    public Text missionTitleText;
    public Text moneyRewardText;
    public GameObject chooseRacerPanel;
    public Button startMissionButton;
    public GameObject startCountdownPanel;
    public Button startCountdownButton;
    public GameObject countdownPanel;
    public Text countdownText;

    [Header("Quit Mission Button")]
    public Button quitMission;

    [Header("FinishSuccess")]
    public GameObject FinishMissionContainer;
    public Text missionTitleTextFinish;
    public Text RewardText;
    public Text RewardX2Text;
    public Button claimRewardButton;
    public Button claimDoubleRewardButton;

    [Header("Finish FAIL")]
    public GameObject FinishMissionContainerFail;
    public Button closeButton;

    /// <summary>
    /// Set by StartMission and ShowFinishMissionUI and read by every later handler; the reward and
    /// cleanup methods act on whichever mission and AI car these hold.
    /// </summary>
    [SerializeField] private int activeMissionID;
    [SerializeField] private int activeRaceSelected;
    [SerializeField] private int activeAIRacerID;
    /// <summary>
    /// Holds the previously saved array while Start copies it into a resized one.
    /// </summary>
    int[] tempArray;

    public Camera myCamera;

    private void Awake()
    {
        // Assigned in Awake so other scripts can call into this manager from their own Start.
        Instance = this;

        // A zero flag means the completion array was never built; it is created with one zero per
        // mission, and setting the flag to a nonzero value keeps later loads from wiping progress.
        if(SaveManager.Instance.state.racerMissionsInitialized == 0)
        {
            SaveManager.Instance.state.racerMission = new int[racerMissionsStart.Length];

            for (int i = 0; i < racerMissionsStart.Length; i++)
            {
                SaveManager.Instance.state.racerMission[i] = 0;
            }

            SaveManager.Instance.state.racerMissionsInitialized = 3; //not 0

        }
    }

    private void Start()
    {
        // When the scene's mission count differs from the saved array, progress is carried over by
        // index into an array of the new size, and new slots keep the zero that new int[] gives
        // them. With 3 saved entries and 5 missions, entries 0 to 2 are copied and 3 and 4 stay
        // zero; a longer save is cut to the scene count.
        if (SaveManager.Instance.state.racerMission.Length != racerMissionsStart.Length)
        {
            tempArray = SaveManager.Instance.state.racerMission;
            SaveManager.Instance.state.racerMission = new int[racerMissionsStart.Length];

            for (int i = 0; i < racerMissionsStart.Length; i++)
            {
                if (i < tempArray.Length)
                {
                SaveManager.Instance.state.racerMission[i] = tempArray[i];

                }
                else if (i > tempArray.Length)
                {
                    SaveManager.Instance.state.racerMission[i] = 0;
                }
            }
        }

        // A mission that IsRacerMissionCompleted reports as done loses its start object, so it
        // can't be started again.
        for (int i = 0; i < racerMissionsStart.Length; i++)
        {
            if (SaveManager.Instance.IsRacerMissionCompleted(i))
            {
                racerMissionsStart[i].SetActive(false);
            }
            else
            {
                racerMissionsStart[i].SetActive(true);
            }
        }


        // The race canvas, quit button and cinematic camera all begin off and are turned on only
        // by the mission flow.
        racerCanvas.GetComponent<Canvas>().enabled = false;
        quitMission.gameObject.SetActive(false);

        cinematicCameraFenvira.gameObject.GetComponent<RCC_CinematicCamera>().enabled = false;
        cinematicCameraFenvira.SetActive(false);
    }

    public void ShowStartMissionUI()
    {
        StartMissionContainer.SetActive(true);
        FinishMissionContainer.SetActive(false);
        racerCanvas.GetComponent<Canvas>().enabled = true;
    }
    public void HideStartMissionUI()
    {
        racerCanvas.GetComponent<Canvas>().enabled = false;
        StartMissionContainer.SetActive(false);
    }
    /// <summary>
    /// missionID must be valid in every per-mission array and AIRacerID valid in aiRacer, or
    /// indexing throws partway through setup.
    /// </summary>
    public void StartMission(int missionID, int AIRacerID)
    {

        activeMissionID = missionID;
        activeAIRacerID = AIRacerID;

        StartMissionContainer.SetActive(false);

        // Every mission object is turned off so only the chosen one stays active.
        for (int i = 0; i < racerMissions.Length; i++)
        {
            racerMissions[i].SetActive(false);
        }

        racerMissions[activeMissionID].SetActive(true);
        racerFinishLine[activeMissionID].SetActive(true);

        allRacersStarters.SetActive(false);
        allCheckpointsStarters.SetActive(false);
        allSpeedtrapStarters.SetActive(false);

        // Toggling the player vehicle off and on re-runs the OnDisable and OnEnable of its
        // components before it is moved to the marker.
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.SetActive(false);

        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.SetActive(true);

        // Local position and rotation are copied, so the marker and the vehicle need the same
        // parent space for the car to land on the marker.
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.transform.localPosition = startPositionPlayer[activeMissionID].transform.localPosition;
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.transform.localRotation = startPositionPlayer[activeMissionID].transform.localRotation;

        //Deactivate All AI CARS
        for (int i = 0; i < aiRacer.Length; i++)
        {
            aiRacer[i].gameObject.SetActive(false);
        }

        //set up waypoints for Car
        aiRacer[activeAIRacerID].gameObject.GetComponent<RCC_AICarController>().waypointsContainer = waypointsContainer[activeMissionID];

        // The waypoint container is assigned while the car is still inactive, so it is already in
        // place when the car is enabled.
        aiRacer[activeAIRacerID].gameObject.SetActive(true);

        aiRacer[activeAIRacerID].gameObject.transform.localPosition = startPositionAICar[activeMissionID].transform.localPosition;
        aiRacer[activeAIRacerID].gameObject.transform.localRotation = startPositionAICar[activeMissionID].transform.localRotation;

        // Both cars are held without control through the cinematic and countdown; AfterCountdown
        // releases them.
        RCC_SceneManager.Instance.activePlayerVehicle.SetCanControl(false);

        RCC.SetControl(aiRacer[activeAIRacerID], false);

        cinematicCameraFenvira.SetActive(true);
        cinematicCameraFenvira.gameObject.GetComponent<RCC_CinematicCamera>().enabled = true;
        CinematicBeforeRace.Instance.StartCinematicRace();

        // StartMission ends by showing this panel; the race goes on only when StartCountDown is
        // called.
        startCountdownPanel.SetActive(true);

    }

    public void StartCountDown()
    {
        startCountdownPanel.SetActive(false);

        // Countdown waits with WaitForSeconds, which runs on scaled time, so a timeScale of 0
        // would hold it.
        StartCoroutine(Countdown());

    }

    /// <summary>
    /// Ticks once per second: 3 at 0s, 2 at 1s, 1 at 2s, 0 at 3s and Go at 4s, then hides the panel
    /// at 7s. The player's smoke preview runs during 3 and its exhaust flame during 2, and the AI
    /// engine starts at 0 so it is already running when control is handed over at Go.
    /// </summary>
    System.Collections.IEnumerator Countdown()
    {
        CinematicBeforeRace.Instance.StopCinematicRace();
        cinematicCameraFenvira.SetActive(false);
        cinematicCameraFenvira.gameObject.GetComponent<RCC_CinematicCamera>().enabled = false;

        countdownPanel.SetActive(true);


        countdownText.color = Color.white;
        countdownText.text = "3";
        RCC_SceneManager.Instance.activePlayerVehicle.PreviewSmokeParticle(true);

        yield return new WaitForSeconds(1);
        // Each tick after the first replays the AudioSource on the countdown text, which must
        // exist on that object.
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "2";
        RCC_SceneManager.Instance.activePlayerVehicle.PreviewSmokeParticle(false);

        RCC_Customization.SetExhaustFlame(RCC_SceneManager.Instance.activePlayerVehicle, true);

        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "1";
        RCC_Customization.SetExhaustFlame(RCC_SceneManager.Instance.activePlayerVehicle, false);

        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "0";

        RCC.SetEngine(aiRacer[activeAIRacerID], true);

        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "Go!!!";
        countdownText.color = Color.green;

        // Control is handed over at Go; the following 3-second wait only keeps the Go text on
        // screen.
        AfterCountdown();
        yield return new WaitForSeconds(3);

        countdownPanel.SetActive(false);
    }

    void AfterCountdown()
    {
        RCC_SceneManager.Instance.activePlayerVehicle.SetCanControl(true);
        RCC.SetControl(aiRacer[activeAIRacerID], true);

        quitMission.gameObject.SetActive(true);
        // Listeners are cleared first so repeated races don't stack several QuitMission calls on
        // one click.
        quitMission.onClick.RemoveAllListeners();
        quitMission.onClick.AddListener(() =>
        {
            QuitMission();
            
        });

    }

    /// <summary>
    /// Overwrites the stored mission ID with the caller's value, then fills both reward texts; a
    /// reward of 25000 reads "$ 25,000" and "$ 50,000".
    /// </summary>
    public void ShowFinishMissionUI(int missionID)
    {
        activeMissionID = missionID;

        FinishMissionContainer.SetActive(true);
        StartMissionContainer.SetActive(false);

        RewardText.text = "$ " + missionReward[activeMissionID].ToString("###,###,###,###");
        RewardX2Text.text = "$ " + (missionReward[activeMissionID] * 2).ToString("###,###,###,###");
        racerCanvas.GetComponent<Canvas>().enabled = true;

        // The buttons are rewired on each show so each click fires one handler.
        claimRewardButton.onClick.RemoveAllListeners();
        claimRewardButton.onClick.AddListener(() =>
        {
            GetMissionReward();
        });

        claimDoubleRewardButton.onClick.RemoveAllListeners();
        claimDoubleRewardButton.onClick.AddListener(() =>
        {
            GetDoubleReward();
        });

        // Time and audio stay stopped until GetMissionReward or a completed double-reward ad
        // restores them.
        AudioListener.pause = true;
        Time.timeScale = 0f;
        quitMission.gameObject.SetActive(false);

    }
    /// <summary>
    /// Freezes the game the same way as the finish panel; MissionFailed, placed on the close
    /// button, is what restores time and audio.
    /// </summary>
    public void ShowFailMissionUI()
    {
        FinishMissionContainerFail.SetActive(true);
        StartMissionContainer.SetActive(false);

        racerCanvas.GetComponent<Canvas>().enabled = true;

        closeButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener(() =>
        {
            MissionFailed();
        });

        AudioListener.pause = true;
        Time.timeScale = 0f;
        quitMission.gameObject.SetActive(false);

    }

    /// <summary>
    /// Returns the mission to its not-started state: its start object is shown again so the race
    /// can be retried, and every start marker group comes back.
    /// </summary>
    public void MissionFailed()
    {
        racerCanvas.GetComponent<Canvas>().enabled = false;
        FinishMissionContainer.SetActive(false);
        FinishMissionContainerFail.SetActive(false);
        racerMissions[activeMissionID].SetActive(false);
        racerMissionsStart[activeMissionID].SetActive(true);

        allRacersStarters.SetActive(true);
        allCheckpointsStarters.SetActive(true);
        allSpeedtrapStarters.SetActive(true);

        AudioListener.pause = false;
        Time.timeScale = 1f;
        HideAiCarRacer();

    }



    public void HideFinishMissionUI()
    {
        racerCanvas.GetComponent<Canvas>().enabled = false;
        FinishMissionContainer.SetActive(false);
    }

    /// <summary>
    /// Ends a running race with no save change and shows the mission's start object again so it can
    /// be rerun.
    /// </summary>
    public void QuitMission()
    {
        quitMission.gameObject.SetActive(false);
        AudioListener.pause = false;
        Time.timeScale = 1f;
        HideAiCarRacer();

        racerMissions[activeMissionID].SetActive(false);
        racerMissionsStart[activeMissionID].SetActive(true);

        allRacersStarters.SetActive(true);
        allCheckpointsStarters.SetActive(true);
        allSpeedtrapStarters.SetActive(true);

    }

    /// <summary>
    /// Records completion and pays the single reward through SaveManager, then hides the start
    /// object; on later loads Start keeps it hidden once IsRacerMissionCompleted returns true.
    /// </summary>
    public void GetMissionReward()
    {
        SaveManager.Instance.RacerMissionCompleted(missionReward[activeMissionID],activeMissionID );
        racerCanvas.GetComponent<Canvas>().enabled = false;
        racerMissions[activeMissionID].SetActive(false);
        racerMissionsStart[activeMissionID].SetActive(false);

        allRacersStarters.SetActive(true);
        allCheckpointsStarters.SetActive(true);
        allSpeedtrapStarters.SetActive(true);

        Debug.Log("$$$ Reward Claimed - Racer Mission " + activeMissionID);
        AudioListener.pause = false;
        Time.timeScale = 1f;
        FloatingTextManager.Instance.ShowMoneyFloatingText(missionReward[activeMissionID]);
        HideAiCarRacer();

    }

    /// <summary>
    /// With no network or no ready rewarded video, only the unavailable window opens, and the
    /// finish panel stays up with time still stopped, so the single reward can still be claimed.
    /// The AI car is hidden in all three branches, before any ad result arrives.
    /// </summary>
    public void GetDoubleReward()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("GetDoubleReward >>>>> NO INTERNET");
            VideoUnavailableUIWindow.Instance.ShowWindow();
        }
        else if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            Advertisements.Instance.ShowRewardedVideo(VideoCompleteCash);

        }
        else
        {
            VideoUnavailableUIWindow.Instance.ShowWindow();
        }

        HideAiCarRacer();
    }

    /// <summary>
    /// Ad callback: on completion it pays twice the mission reward, repeats the GetMissionReward
    /// cleanup and unpauses through PauseMenu; when completed is false nothing changes.
    /// </summary>
    private void VideoCompleteCash(bool completed)
    {
        if (completed)
        {
            Debug.Log("Double Reward - Ad Completed!!");
            SaveManager.Instance.RacerMissionCompleted(missionReward[activeMissionID] * 2, activeMissionID);
            HideFinishMissionUI();
            racerMissions[activeMissionID].SetActive(false);
            racerMissionsStart[activeMissionID].SetActive(false);

            allRacersStarters.SetActive(true);
            allCheckpointsStarters.SetActive(true);
            allSpeedtrapStarters.SetActive(true);
            AudioListener.pause = false;

            Time.timeScale = 1f;
            FloatingTextManager.Instance.ShowMoneyFloatingText(missionReward[activeMissionID] * 2);
            PauseMenu.Instance.UnpauseGame();
        }
    }

    /// <summary>
    /// Acts on the AI car of the last StartMission: it turns the car off, drops its control and
    /// engine, and passes it to RCC_Customization.Repair before its next use.
    /// </summary>
    public void HideAiCarRacer()
    {
        aiRacer[activeAIRacerID].gameObject.SetActive(false);
        RCC.SetControl(aiRacer[activeAIRacerID], false);
        RCC.SetEngine(aiRacer[activeAIRacerID], false);
        RCC_Customization.Repair(aiRacer[activeAIRacerID]);

    }

}
