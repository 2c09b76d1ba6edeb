/*
 * Works as a speed trap trigger: when the player passes through, it samples the active vehicle's
 * speed once and reports a pass or fail to SpeedTrapManager.
 */
using UnityEngine;

public class SpeedTrap : MonoBehaviour
{
    [Header("Speed Trap ID")]
    public int SpeedTrapId;

    [Header("Speed Trap details")]
    public float speedRequired;
    public int challengeReward;

    private float playerCarSpeed;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            playerCarSpeed = RCC_SceneManager.Instance.activePlayerVehicle.speed;
            SpeedCheck();
        }
    }

    void SpeedCheck()
    {
        // A speed exactly equal to speedRequired counts as a pass.
        if (playerCarSpeed >= speedRequired)
        {
            ChallengeCompleted();
        }
        else
        {
            ChallengeFailed();
        }
    }

    public void ChallengeFailed()
    {
        //ShowFailUI
        //set required Speed
        //For 3 seconds
        SpeedTrapManager.Instance.ShowFailUI(playerCarSpeed, speedRequired);
    }

    public void ChallengeCompleted()
    {
        SpeedTrapManager.Instance.ShowSuccesUI(playerCarSpeed,challengeReward, SpeedTrapId);
        // The trap is hidden at once by its ID, so SpeedTrapId must match this trap's index in the
        // manager's speedTraps array.
        SpeedTrapManager.Instance.HideSpeedTrap(SpeedTrapId);
    }

}
