using UnityEngine;
using UnityEngine.UI;
using TurnTheGameOn;

/// <summary>
/// Shows checkpoint progress as completed / total. It reads the waypoint count once in Start and
/// reads the next waypoint index every frame from a WaypointController on the same object.
/// </summary>
public class MissionCountCollectables : MonoBehaviour
{
    public int checkpointsTotal;
    public int checkpointsCompleted;
    public Text checkpointsGUIText;
    public WaypointController waypointControllerScript;


    // Start is called before the first frame update
    void Start()
    {
 
        waypointControllerScript = GetComponent<WaypointController>();

        if(waypointControllerScript != null)
        {
            checkpointsTotal = waypointControllerScript.TotalWaypoints;
            checkpointsCompleted = waypointControllerScript.nextWP;
        }
        else
        {
            Debug.LogError("Nu exista scriptul Waypoint Controller in scena actuala");
        }
    }

    // Update is called once per frame
    void Update() 
    {
        // With TotalWaypoints 6 and nextWP 3, the text reads 2 / 5. Before the first waypoint is
        // passed, the count is clamped to zero.
        checkpointsCompleted = waypointControllerScript.nextWP - 1;

        if (checkpointsCompleted <= 0)
        {
            checkpointsCompleted = 0;
        }

        checkpointsGUIText.text = checkpointsCompleted + " / " + (checkpointsTotal - 1) + "";
    }
}
