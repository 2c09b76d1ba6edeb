using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class AchievementDisplayGamePlay : MonoBehaviour
{
    [Header("Achievement Panel")]
    public GameObject AchievementPanel;
    public Text AchievementDescription;
    public Image AchievementIcon;

    public Sprite moneySprite;
    public Sprite speedTrapSprite;

    public static AchievementDisplayGamePlay Instance { set; get; }

    private void Awake()
    {
        Instance = this;
    }

    public void ShowAchievementEasterEggsAll()
    {
        AchievementPanel.SetActive(true);

        AchievementIcon.sprite = moneySprite;

        // Shows the saved running total, for example "x 12".
        AchievementDescription.text = "x " + SaveManager.Instance.state.bigMoneyCollectedTotal.ToString() ;

        // WaitForSeconds uses scaled time, so a changed Time.timeScale stretches or shortens the 5
        // second wait. An earlier hide timer is stopped, so it does not cut this one short.
        StopAllCoroutines();
        StartCoroutine(HideAchievementPanel(5));
    }

    public void ShowAchievementSpeedTrapsAll()
    {
        AchievementPanel.SetActive(true);

        AchievementIcon.sprite = speedTrapSprite;

        AchievementDescription.text = "x " + SaveManager.Instance.state.speedTrapsCompletedTotal.ToString();

        // Each call starts its own hide timer and stops the earlier one.
        StopAllCoroutines();
        StartCoroutine(HideAchievementPanel(5));
    }


    IEnumerator HideAchievementPanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        AchievementPanel.SetActive(false);
    }
}
