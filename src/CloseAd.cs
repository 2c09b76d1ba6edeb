/*
 * Shows or hides a target; hiding also saves an ad-shown flag and today's day of year to
 * PlayerPrefs.
 */
using UnityEngine;

public class CloseAd : MonoBehaviour {
    public void SetTrue(GameObject target)
    {
        target.SetActive(true);
    }

    public void SetFalse(GameObject target)
    {
        target.SetActive(false);
        PlayerPrefs.SetInt("InHouseAd_shown", 1);
        PlayerPrefs.SetInt("day_seen", System.DateTime.Now.DayOfYear); 
    }
}
