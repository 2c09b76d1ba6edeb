/*
 * Acts as the trigger zone for one racer mission. When the player enters, it fills the shared
 * start panel with this zone's title and reward and points the start button at this zone's mission
 * and AI car. Leaving hides the panel after two seconds unless the player comes back first, and
 * isTriggered keeps the panel from being refilled while the player is still inside.
 */
using UnityEngine;
using System.Collections;

public class Racer_Start : MonoBehaviour
{
    [Header("Mission ID")]
    public int missionId;
    [Header("AI Racer ID")]
    public int AIRacerID;

    bool isTriggered;

    // Use this for initialization
    void Start()
    {
        isTriggered = false;
    }

    void OnTriggerEnter(Collider obj)
    {
        // Driving back in before the window hides keeps it open.
        if (obj.gameObject.tag == "Player")
        {
            StopAllCoroutines();
        }

        if (!isTriggered && obj.gameObject.tag == "Player")
        {
            isTriggered = true;

            Racer_Missions_Manager.Instance.ShowStartMissionUI();
            // missionId is zero-based, so mission 0 is titled "Racer Mission 1"; a reward of 15000
            // shows as "15,000".
            Racer_Missions_Manager.Instance.missionTitleText.text = "Racer Mission " + (missionId + 1);
            Racer_Missions_Manager.Instance.moneyRewardText.text = Racer_Missions_Manager.Instance.missionReward[missionId].ToString("###,###,###,###");
            // The start button is shared by all start zones, so only the last zone entered starts.
            Racer_Missions_Manager.Instance.startMissionButton.onClick.RemoveAllListeners();
            Racer_Missions_Manager.Instance.startMissionButton.onClick.AddListener(() =>
            {
                Racer_Missions_Manager.Instance.StartMission(missionId, AIRacerID);
                // Cleared once the race starts so the zone can open the panel again when its start
                // object is shown later.
                isTriggered = false;

            });

            GetComponent<AudioSource>().Play();
            isTriggered = true;

        }
    }

    void OnTriggerExit(Collider obj)
    {
        if (isTriggered && obj.gameObject.tag == "Player")
        {
            StartCoroutine(HideWindowAfterTwoSec());

        }
    }

    IEnumerator HideWindowAfterTwoSec()
    {
        yield return new WaitForSeconds(2f);
        Racer_Missions_Manager.Instance.HideStartMissionUI();
        // Cleared after hiding so the next entry refills the panel.
        isTriggered = false;

    }
}
