/*
 * Shows the mission's start window when the player enters this trigger and points its start button
 * at this starter's mission ID. Leaving the trigger hides the window two seconds later, and coming
 * back in before then cancels the hide.
 */
using Doozy.Engine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Checkpoints_Start : MonoBehaviour
{
    [Header("Checkpoint Mission ID")]
    public int checkpointMissionId;
    private bool isTriggered;

    void Start ()
    {
        isTriggered = false;
        CheckPoints_Missions_Manager.Instance.HideStartMissionUI();
    }


    void OnTriggerEnter (Collider obj)
    {
        // Driving back in before the window hides keeps it open.
        if (obj.gameObject.tag == "Player")
        {
            StopAllCoroutines();
        }

        if (!isTriggered && obj.gameObject.tag == "Player")
        {
            CheckPoints_Missions_Manager.Instance.ShowStartMissionUI();
            // The title shows ID plus one, so ID 0 reads "Checkpoints 1".
            CheckPoints_Missions_Manager.Instance.missionTitleText.text = "Checkpoints " + (checkpointMissionId + 1).ToString();
            CheckPoints_Missions_Manager.Instance.moneyRewardText.text = CheckPoints_Missions_Manager.Instance.missionReward[checkpointMissionId].ToString("###,###,###,###");
            // The shared start button is cleared first, so a click starts only the mission of the
            // starter last entered.
            CheckPoints_Missions_Manager.Instance.startMissionButton.onClick.RemoveAllListeners();
            CheckPoints_Missions_Manager.Instance.startMissionButton.onClick.AddListener(delegate
            {
                CheckPoints_Missions_Manager.Instance.StartMission(checkpointMissionId);
                // Re-arms this starter for the next time the player reaches it.
                isTriggered = false;
            });
            GetComponent<AudioSource>().Play();
            isTriggered = true;
        }
    }

    /// <summary>
    /// The hide is scheduled only when this starter opened the window.
    /// </summary>
    void OnTriggerExit (Collider obj)
    {
        if (isTriggered && obj.gameObject.tag == "Player")
        {
            StartCoroutine(HideWindowAfterTwoSec());
        }
    }


    private IEnumerator HideWindowAfterTwoSec()
    {
        yield return new WaitForSeconds(2);
        CheckPoints_Missions_Manager.Instance.HideStartMissionUI();
        isTriggered = false;
    }


}
