/*
 * Escape switches Time.timeScale between two inspector values, and P resets it to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class timeSlowDown : MonoBehaviour
{
    public float timeScale1;
    public float timeScale2;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // With timeScale1 0.2 and timeScale2 1, a scale of 1 becomes 0.2, then 1 again. Any
            // other scale, such as one left by P, goes to timeScale1 first.
            if(Time.timeScale != timeScale1)
            {
                Time.timeScale = timeScale1;
            }
            else
            {
                Time.timeScale = timeScale2;
            }
        }
        
        if (Input.GetKeyUp(KeyCode.P))
        {
            Time.timeScale = 1;
        }

    }
}
