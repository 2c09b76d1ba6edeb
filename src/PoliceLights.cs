using UnityEngine;

/// <summary>
/// Police lights on a police car. Only the spawned car wakes, so Instance is the player's car.
/// </summary>
public class PoliceLights : MonoBehaviour
{
    public static PoliceLights Instance { get; set; }

    [Header("Lights turned on with the siren")]
    public GameObject lights;

    private void Awake()
    {
        Instance = this;
    }

    public void SetSiren(bool isOn)
    {
        lights.SetActive(isOn);
    }
}
