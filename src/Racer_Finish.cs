/*
 * Finish line trigger for a race mission. Whichever of the Player or a Racer enters first decides
 * success or failure through Racer_Missions_Manager. isTriggered then makes later arrivals ignored
 * until the object is enabled again.
 */
using UnityEngine;

public class Racer_Finish : MonoBehaviour
{
    [Header("Mission ID")]
    public int missionId;

    private bool isTriggered;

    // Start is called before the first frame update
    void Start()
    {
        isTriggered = false;
        Racer_Missions_Manager.Instance.HideFinishMissionUI();
    }

    private void OnTriggerEnter(Collider obj)
    {
       if (!isTriggered)
       {

            if (obj.gameObject.tag == "Player")
            {
                Debug.Log ("PLAYER Finished FIRST! Mission COMPLETED!");
            
                Racer_Missions_Manager.Instance.ShowFinishMissionUI(missionId);

                // porneste sunetul
                GetComponent<AudioSource>().Play();

                isTriggered = true;

            }

            if (obj.gameObject.tag == "Racer")
            {
                Debug.Log ("Racer Finished FIRST! Mission Failed!");
                // Only the finish line entry at missionId is turned off, so racerFinishLine needs
                // an element at that index.
                Racer_Missions_Manager.Instance.racerFinishLine[missionId].SetActive(false);
                Racer_Missions_Manager.Instance.ShowFailMissionUI();

                isTriggered = true;
            }

        }
    }

    private void OnEnable() 
    {
        isTriggered = false;
    }
}
