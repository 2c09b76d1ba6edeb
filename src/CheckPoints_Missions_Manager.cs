/*
 * Runs timed checkpoint missions: on load it fits the saved per-mission progress to the scene's
 * starters and shows only the starters of unfinished missions. A starter trigger fills and opens
 * the start window, and StartMission hides the other missions and all starter groups, places the
 * player vehicle at the mission's start point and runs a countdown before it gives back control
 * and starts the timer. A finish trigger opens the success window and ShowFailMissionUI opens the
 * fail window; both freeze time and audio until the player claims a reward, watches a video,
 * restarts or quits. All per-mission arrays are indexed by one mission ID, which activeMissionID
 * carries between these calls.
 */
using Doozy.Engine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using TurnTheGameOn.ArcadeRacingPack;
using UnityEngine;
using UnityEngine.UI;

public class CheckPoints_Missions_Manager : MonoBehaviour
{
    /// <summary>
    /// Every per-mission array here is read by mission ID, so each needs an entry for every ID that
    /// a starter or finish trigger can pass.
    /// </summary>
    [Header("Empty GameObjects Start Positions")]
    public Transform[] startPositionPlayer;

    [Header("Checkpoints Start GameObjects")]
    public GameObject[] checkpointsMissionsStart;

    [Header("Checkpoints MISSIONS GameObjects")]
    public GameObject[] checkpointsMissions;

    [Header("Checkpoint Mission details")]
    public GameObject[] waypointController;

    [Header("Checkpoints Money Rewards")]
    public int[] missionReward;

    /// <summary>
    /// These three starter groups are hidden together while a mission runs and shown again when it
    /// ends by quitting or claiming a reward.
    /// </summary>
    [Header("CheckPoints_Missions_Manager >> All Checkpoints Starters GameObject")]
    public GameObject allCheckpointsStarters;
    public GameObject allRacersStarters;
    public GameObject allSpeedtrapStarters;

    [Header("Canvas UI Checkpoint Parent")]
    public GameObject checkpointsCanvas;

    [Header("Set Time for each Mission")]
    public float[] timeToCompleteMission;

    [Header("Timer")]
    public GameObject timerCanvas;

    [Header("Start")]
    public GameObject StartMissionContainer;
    public Text missionTitleText;
    public Text moneyRewardText;
    public Button startMissionButton;
    public GameObject countdownPanel;
    public Text countdownText;

    [Header("Quit Mission Button")]
    public Button quitMission;
    public Button restartMission;

    [Header("Finish - SUCCESS")]
    public GameObject FinishMissionContainer;
    public GameObject FailMissionContainer;
    public Text missionTitleTextFinish;
    public Text RewardText;
    public Text RewardX2Text;
    public Button claimRewardButton;
    public Button claimDoubleRewardButton;
    public Button failedMoreTimeButton;
    public Button failedRestartButton;
    public Button failedQuitButton;

    [Header("Checkpoint Mission details")]
    public GameObject waypointArrow;

    /// <summary>
    /// Set by StartMission and ShowFinishMissionUI; the reward, quit, restart and video handlers
    /// all read it to pick their array entries.
    /// </summary>
    [SerializeField] private int activeMissionID;
    public static CheckPoints_Missions_Manager Instance { get; set; }

    /// <summary>
    /// Holds the old saved progress only while Start copies it into a resized array.
    /// </summary>
    private int[] tempArray;

    public Camera myCamera;

    /// <summary>
    /// Awake runs before the Start methods of scene objects, so Instance and the saved array exist
    /// before this Start and the triggers' Start calls use them.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        if (SaveManager.Instance.state.checkPointsMissionsInitialized == 0)
        {
            SaveManager.Instance.state.checkpointsMission = new int[checkpointsMissionsStart.Length];

            for (int i = 0; i < checkpointsMissionsStart.Length; i++)
            {
                SaveManager.Instance.state.checkpointsMission[i] = 0;
            }

            // Any nonzero flag keeps this block from running again, so later sessions keep their
            // stored progress.
            SaveManager.Instance.state.checkPointsMissionsInitialized = 3;
        }


    }

    void Start ()
    {

        // When the scene has a different number of starters than the save, the array is rebuilt at
        // the scene's length and old values are copied by index; for a saved length of 3 and 5
        // starters, entries 0 to 2 keep their values and entries 3 and 4 hold the zero of a new
        // int array.
        if (SaveManager.Instance.state.checkpointsMission.Length != checkpointsMissionsStart.Length)
        {
            tempArray = SaveManager.Instance.state.checkpointsMission;
            SaveManager.Instance.state.checkpointsMission = new int[checkpointsMissionsStart.Length];
            for (int i = 0; i < checkpointsMissionsStart.Length; i++)
            {
                if (i < tempArray.Length)
                {
                    SaveManager.Instance.state.checkpointsMission[i] = tempArray[i];
                }
                else if (i > tempArray.Length)
                {
                    SaveManager.Instance.state.checkpointsMission[i] = 0;
                }
            }
        }   
           

        // A starter stays hidden for any mission the save reports as completed, so finished
        // missions cannot be entered again.
        for (int i = 0; i < checkpointsMissionsStart.Length; i++)
        {
            if (SaveManager.Instance.IsCheckpointMissionCompleted(i))
            {
                checkpointsMissionsStart[i].SetActive(false);
            }
            else
            {
                checkpointsMissionsStart[i].SetActive(true);
            }
        }
        // Both canvases start hidden; the start window and the countdown enable them later.
        checkpointsCanvas.GetComponent<Canvas>().enabled = false;
        timerCanvas.GetComponent<Canvas>().enabled = false;
    }


    public void ShowStartMissionUI()
    {
        StartMissionContainer.SetActive(true);
        FinishMissionContainer.SetActive(false);
        FailMissionContainer.SetActive(false);
        checkpointsCanvas.GetComponent<Canvas>().enabled = true;
    }

    public void HideStartMissionUI()
    {
        checkpointsCanvas.GetComponent<Canvas>().enabled = false;
        StartMissionContainer.SetActive(false);
    }


    /// <summary>
    /// ID must be valid for checkpointsMissions, startPositionPlayer and timeToCompleteMission,
    /// since each is indexed by it without a check.
    /// </summary>
    public void StartMission(int ID)
    {
        activeMissionID = ID;
        HideStartMissionUI();

        for (int i = 0; i < checkpointsMissions.Length; i++)
        {
            checkpointsMissions[i].SetActive(false);
        }

        checkpointsMissions[activeMissionID].SetActive(true);
        allCheckpointsStarters.SetActive(false);
        allRacersStarters.SetActive(false);
        allSpeedtrapStarters.SetActive(false);
        waypointArrow.SetActive(true);

        // Deactivating and reactivating the vehicle runs its OnDisable and OnEnable before it is
        // moved to the start point.
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.SetActive(false);
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.SetActive(true);

        // Local position and rotation are copied, so the vehicle lands on the start point only if
        // both share the same parent space.
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.transform.localPosition = startPositionPlayer[activeMissionID].transform.localPosition;
        RCC_SceneManager.Instance.activePlayerVehicle.gameObject.transform.localRotation = startPositionPlayer[activeMissionID].transform.localRotation;
        // Control stays off through the countdown; AfterCountdown turns it back on.
        RCC_SceneManager.Instance.activePlayerVehicle.SetCanControl(false);
        // A restart stops the earlier countdown, so it cannot hide the new one's panel.
        StopAllCoroutines();
        StartCoroutine(Countdown());
    }


    /// <summary>
    /// Shows 3, 2, 1 and 0 one second apart, then "Go!!!", so control comes back four seconds after
    /// the start. WaitForSeconds runs on scaled time, so a Time.timeScale of 0 holds the countdown.
    /// </summary>
    private IEnumerator Countdown()
    {
        timerCanvas.GetComponent<Canvas>().enabled = true;
        // The mission time is loaded here while the timer is not yet running; runTimer turns true
        // only in AfterCountdown.
        CountdownTimer.Instance.SetMissionTime(timeToCompleteMission[activeMissionID]);
        countdownPanel.SetActive(true);
        countdownText.color = Color.white;
        countdownText.text = "3";
        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "2";
        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "1";
        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "0";
        yield return new WaitForSeconds(1);
        countdownText.gameObject.GetComponent<AudioSource>().Play();
        countdownText.text = "Go!!!";
        countdownText.color = Color.green;
        // Control is handed over as "Go!!!" appears; the panel stays two more seconds before it
        // hides.
        AfterCountdown();
        yield return new WaitForSeconds(2);
        countdownPanel.SetActive(false);
    }


    private void AfterCountdown()
    {
        RCC_SceneManager.Instance.activePlayerVehicle.SetCanControl(true);
        CountdownTimer.Instance.runTimer = true;
        quitMission.gameObject.SetActive(true);
        // Removing listeners before adding one keeps a single handler per click however many times
        // a mission is run.
        quitMission.onClick.RemoveAllListeners();
        quitMission.onClick.AddListener(delegate () { QuitMission(); });

        restartMission.gameObject.SetActive(true);
        restartMission.onClick.RemoveAllListeners();
        restartMission.onClick.AddListener(delegate () { RestartMission(); });
    }



    /// <summary>
    /// The finish trigger passes its own ID, which replaces activeMissionID before the rewards are
    /// read.
    /// </summary>
    public void ShowFinishMissionUI(int ID)
    {
        CountdownTimer.Instance.runTimer = false;
        activeMissionID = ID;
        FinishMissionContainer.SetActive(true);
        FailMissionContainer.SetActive(false);
        StartMissionContainer.SetActive(false);
        // For a reward of 1500 this shows "$ 1,500" and the doubled line "$ 3,000".
        RewardText.text = "$ " + missionReward[activeMissionID].ToString("###,###,###,###");
        RewardX2Text.text = "$ " + (missionReward[activeMissionID] * 2).ToString("###,###,###,###");
        checkpointsCanvas.GetComponent<Canvas>().enabled = true;
        claimRewardButton.onClick.RemoveAllListeners();
        claimRewardButton.onClick.AddListener(delegate () { GetMissionReward(); });
        claimDoubleRewardButton.onClick.RemoveAllListeners();
        claimDoubleRewardButton.onClick.AddListener(delegate () { GetDoubleReward(); });
        waypointArrow.SetActive(false);

        // Pausing audio and setting timeScale to 0 stops physics and any scaled-time coroutine
        // until a button handler sets them back.
        AudioListener.pause = true;
        Time.timeScale = 0;

        quitMission.gameObject.SetActive(false);
        restartMission.gameObject.SetActive(false);


    }

    /// <summary>
    /// The fail window offers more time, restart and quit; like the finish window it freezes time
    /// until one of them runs.
    /// </summary>
    public void ShowFailMissionUI()
    {
        CountdownTimer.Instance.runTimer = false;
        FailMissionContainer.SetActive(true);
        FinishMissionContainer.SetActive(false);
        StartMissionContainer.SetActive(false);
        checkpointsCanvas.GetComponent<Canvas>().enabled = true;
        failedMoreTimeButton.onClick.RemoveAllListeners();
        failedMoreTimeButton.onClick.AddListener(delegate () { MoreTimeAds(); });
        failedRestartButton.onClick.RemoveAllListeners();
        failedRestartButton.onClick.AddListener(delegate () { RestartMission(); });
        failedQuitButton.onClick.RemoveAllListeners();
        failedQuitButton.onClick.AddListener(delegate () { QuitMission(); });
        waypointArrow.SetActive(false);

        AudioListener.pause = true;
        Time.timeScale = 0;

        quitMission.gameObject.SetActive(false);
        restartMission.gameObject.SetActive(false);
    }

    public void HideFinishMissionUI()
    {
        checkpointsCanvas.GetComponent<Canvas>().enabled = false;
        FinishMissionContainer.SetActive(false);
    }

    /// <summary>
    /// Restores time, puts back this mission's starter and all starter groups, and resets its
    /// waypoint controller, without writing to the save, so the mission can be entered again.
    /// </summary>
    public void QuitMission()
    {

        quitMission.gameObject.SetActive(false);
        restartMission.gameObject.SetActive(false);
        FailMissionContainer.SetActive(false);
        checkpointsCanvas.GetComponent<Canvas>().enabled = false;
        AudioListener.pause = false;
        Time.timeScale = 1;
        checkpointsMissions[activeMissionID].SetActive(false);
        checkpointsMissionsStart[activeMissionID].SetActive(true);
        allRacersStarters.SetActive(true);
        allCheckpointsStarters.SetActive(true);
        allSpeedtrapStarters.SetActive(true);
        waypointController[activeMissionID].GetComponent<TurnTheGameOn.WaypointController>().ResetMission();
        waypointArrow.SetActive(false);
        timerCanvas.GetComponent<Canvas>().enabled = false;
        CountdownTimer.Instance.runTimer = false;
    }


    /// <summary>
    /// Unfreezes time first, since the countdown that StartMission starts waits on scaled time.
    /// </summary>
    public void RestartMission()
    {
        AudioListener.pause = false;
        Time.timeScale = 1;

        FailMissionContainer.SetActive(false);
        checkpointsCanvas.GetComponent<Canvas>().enabled = false;
        quitMission.gameObject.SetActive(false);
        restartMission.gameObject.SetActive(false);

        waypointController[activeMissionID].GetComponent<TurnTheGameOn.WaypointController>().ResetMission();

        StartMission(activeMissionID);
        // StartMission has already started the countdown, which paused at its first wait, so this
        // stops the timer until AfterCountdown starts it again.
        CountdownTimer.Instance.runTimer = false;

    }

    /// <summary>
    /// With no network, or with no rewarded video ready, the unavailable window opens and the fail
    /// window stays frozen.
    /// </summary>
    public void MoreTimeAds()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("GetDoubleReward >>>>> NO INTERNET");
            VideoUnavailableUIWindow.Instance.ShowWindow();
            return;
        }

        if (Advertisements.Instance.IsRewardVideoAvailable())
            Advertisements.Instance.ShowRewardedVideo(MoreTimeVideoComplete);
        else
        {
            VideoUnavailableUIWindow.Instance.ShowWindow();
        }
    }

    /// <summary>
    /// Only a completed video grants extra time; otherwise the fail window stays as it is.
    /// </summary>
    void MoreTimeVideoComplete(bool completed)
    {
        if (completed)
        {
            MoreTime();
        }
    }

    /// <summary>
    /// Closes the fail window and resumes play from where the vehicle stopped, with the timer set
    /// again before it runs.
    /// </summary>
    public void MoreTime()
    {

        FailMissionContainer.SetActive(false);
        checkpointsCanvas.GetComponent<Canvas>().enabled = false;
        quitMission.gameObject.SetActive(false);
        restartMission.gameObject.SetActive(false);
        CountdownTimer.Instance.runTimer = false;
        // The extra time is a fixed 60 seconds, not the mission's own time.
        CountdownTimer.Instance.SetMissionTime(60f);
        CountdownTimer.Instance.runTimer = true;
        AudioListener.pause = false;
        Time.timeScale = 1;
        quitMission.gameObject.SetActive(true);
        restartMission.gameObject.SetActive(true);
    }



    /// <summary>
    /// Records completion and the single reward through the save manager, then hides the mission
    /// and its starter and shows all starter groups again.
    /// </summary>
    public void GetMissionReward()
    {
        SaveManager.Instance.CheckpointMissionCompleted(missionReward[activeMissionID], activeMissionID);
        checkpointsCanvas.GetComponent<Canvas>().enabled = false;
        timerCanvas.GetComponent<Canvas>().enabled = false;
        checkpointsMissions[activeMissionID].SetActive(false);
        // The starter stays hidden for the rest of the session, matching what Start does on load
        // for completed missions.
        checkpointsMissionsStart[activeMissionID].SetActive(false);
        allCheckpointsStarters.SetActive(true);
        allRacersStarters.SetActive(true);
        allSpeedtrapStarters.SetActive(true);
        Debug.Log("$$$ Reward Claimed");

        AudioListener.pause = false;
        Time.timeScale = 1;

        FloatingTextManager.Instance.ShowMoneyFloatingText(missionReward[activeMissionID]);
    }

    /// <summary>
    /// Same network and availability checks as MoreTimeAds; on failure the finish window stays up
    /// and time stays frozen.
    /// </summary>
    public void GetDoubleReward()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("GetDoubleReward >>>>> NO INTERNET");
            VideoUnavailableUIWindow.Instance.ShowWindow();
            return;
        }

        if (Advertisements.Instance.IsRewardVideoAvailable())
            Advertisements.Instance.ShowRewardedVideo(VideoCompleteCash);
        else
        {
            VideoUnavailableUIWindow.Instance.ShowWindow();
        }
    }

    /// <summary>
    /// On a completed video the doubled reward is written into the saved state here instead of
    /// going through CheckpointMissionCompleted.
    /// </summary>
    void VideoCompleteCash(bool completed)
    {
        if (completed)
        {     
            // For a reward of 1500 this adds 3000 to money.
            SaveManager.Instance.state.money += (missionReward[activeMissionID] * 2);
            SaveManager.Instance.state.checkpointsMission[activeMissionID] = 3;
            SaveManager.Instance.Save();


            HideFinishMissionUI();
            checkpointsMissions[activeMissionID].SetActive(false);
            checkpointsMissionsStart[activeMissionID].SetActive(false);
            allCheckpointsStarters.SetActive(true);
            allRacersStarters.SetActive(true);
            allSpeedtrapStarters.SetActive(true);
            timerCanvas.GetComponent<Canvas>().enabled = false;

            AudioListener.pause = false;
            Time.timeScale = 1;

            FloatingTextManager.Instance.ShowMoneyFloatingText(missionReward[activeMissionID] * 2);

            PauseMenu.Instance.UnpauseGame();

        }

        // Time and audio resume whether or not the video finished; when it did not, the finish
        // window stays on screen.
        AudioListener.pause = false;
        Time.timeScale = 1;
    }

}
