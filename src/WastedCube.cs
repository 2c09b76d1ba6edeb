/*
 * Ends the run when an object tagged Player enters this trigger: it shows the wasted panel and
 * pauses the game, and isTriggered makes this happen only once per scene load.
 */
using UnityEngine;

// checks if player is out of the game
public class WastedCube : MonoBehaviour
{

    [Header("Finish Line GameObject")]
    public GameObject wastedPanel;
    private bool isTriggered;

    void Start()
    {
        isTriggered = false;
        // The panel may be unassigned here, but OnTriggerEnter and HideWastedPanel use it without
        // a check.
        if (wastedPanel)
        {
            wastedPanel.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        if (!isTriggered && obj.gameObject.tag == "Player")
        {
            wastedPanel.SetActive(true);
            PauseMenu.Instance.PauseGame();
            isTriggered = true;
        }
    }

    public void HideWastedPanel()
    {
        wastedPanel.SetActive(false);
    }

}
