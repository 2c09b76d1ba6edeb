/*
 * Shows the daily-rewards canvas, fetching it once from the DailyRewardsInterface on the object
 * tagged DailyRewards if unassigned.
 */
using NiobiumStudios;
using UnityEngine;

public class ButtonDailyRewards : MonoBehaviour
{
    public Canvas canvas;
    
    public void ShowDailyRewardsCanvas()
    {
        if (!canvas)
        {
            canvas = GameObject.FindWithTag("DailyRewards").GetComponent<DailyRewardsInterface>().canvas;
        }

        canvas.gameObject.SetActive(true);
    }
}
