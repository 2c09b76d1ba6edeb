/*
 * Runs a mission countdown that, while runTimer is set, subtracts frame time each Update, writes
 * the remaining time to timerText as minutes:seconds:hundredths, and turns the text yellow with a
 * repeating tick below ten seconds. When the time reaches zero, it clears runTimer and asks
 * CheckPoints_Missions_Manager to show the fail UI. Start loads timeLeft from missionTimeLimit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour
{
    public static CountdownTimer Instance{get; set;}
    public float missionTimeLimit = 120f;
    private float timeLeft;
    public Text timerText;
    private int min;
    private int sec;
    private int hundredths;
    private bool isTimerSoundPlaying;
    public bool runTimer;

    private void Awake() 
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        timeLeft = missionTimeLimit;
        timerText.color = Color.white;
    }

    // Update is called once per frame
    void Update()
    {
        if(runTimer) 
        {
            // The split uses the value from before this frame's decrement. For timeLeft 75.37, min
            // is 1, sec is 15 and hundredths is about 37.
            min = (int)timeLeft / 60;
            sec = (int)timeLeft % 60;
            hundredths = (int)(100f*(timeLeft - (min*60) - sec));

            if (timeLeft > 0)
            {
                timeLeft -= Time.deltaTime;
            }
            else
            {
                timeLeft = 0;
                Debug.Log("CountdownTimer timeLeft = 0.      Mission Failed! You Lose!");
                OutOfTime();
            }

            if(timeLeft > 10)
            {
                timerText.color = Color.white;
            }

            // WaitOneSec clears isTimerSoundPlaying a second after each play, so below ten seconds
            // the sound repeats about once a second.
            if(!isTimerSoundPlaying && timeLeft < 10)
            {
                timerText.color = Color.yellow;
                PlayTimerSound();
            }

            timerText.text = string.Format("{0:00}:{1:00}:{2:00}", min, sec, hundredths);
        }
        
    }

    public void SetMissionTime(float MissionTime)
    {
        // Start overwrites timeLeft from missionTimeLimit, so a value set here before Start runs
        // is replaced.
        timeLeft = MissionTime;
    }

    private void OutOfTime()
    {
        runTimer = false;
        CheckPoints_Missions_Manager.Instance.ShowFailMissionUI();
    }

    private void PlayTimerSound()
    {  
        isTimerSoundPlaying = true;
        timerText.gameObject.GetComponent<AudioSource>().Play();
        StartCoroutine(WaitOneSec());
    }

    IEnumerator WaitOneSec()
    {
        yield return new WaitForSeconds(1.0f);
        isTimerSoundPlaying = false;
    }
     
}
