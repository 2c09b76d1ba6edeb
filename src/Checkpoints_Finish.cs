/*
 * Sends the mission's finish to the mission manager the first time the player enters this trigger,
 * and plays its sound.
 */
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;

public class Checkpoints_Finish : MonoBehaviour
{

    [Header("Checkpoint Mission ID")]
    public int checkpointMissionId;
    private bool isTriggered;

    void Start ()
    {
        isTriggered = false;
        CheckPoints_Missions_Manager.Instance.HideFinishMissionUI();
    }


    /// <summary>
    /// isTriggered keeps a vehicle lingering in the trigger from calling the finish handler more
    /// than once.
    /// </summary>
    void OnTriggerEnter (Collider obj)
    {
        if (!isTriggered && obj.gameObject.tag == "Player")
        {          
            CheckPoints_Missions_Manager.Instance.ShowFinishMissionUI(checkpointMissionId);
            GetComponent<AudioSource>().Play();
            isTriggered = true;
        }
    }

    /// <summary>
    /// Re-arms the trigger each time its object is enabled again.
    /// </summary>
    void OnEnable()
    {
        isTriggered = false;
    }



}
