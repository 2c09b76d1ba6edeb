using UnityEngine;

public class Fenvira_VehicleLoader : MonoBehaviour
{
    // This script is used to Spawn the cars which player can select in Garage

    // this script finds the selected car index, match it with the player cars index & Spawns it in the VIP area

    public RCC_CarControllerV3[] spawnableVehicles;     // an array of cars we have to spawn on screen
    public Transform spawnPosition;                     // the spot the car needs to be Spawned

    /// <summary>
    /// The saved activeGarageCar value is used directly as an index into spawnableVehicles.
    /// </summary>
    private int selectedIndex;                          // the index of the selected car. This is how we can identify the individual cars





    // Start is called before the first frame update
    void Start()
    {
        // get the selected car from saved state
        selectedIndex = SaveManager.Instance.state.activeGarageCar;

        // and spawn the car in VIP Area
        SpawnCarFromGarage(spawnPosition);

    }

    // spawn the Selected Car (like Coupe, Hatch Back, etc) in the Garage's VIP Area
    public void SpawnCarFromGarage(Transform trans)
    {
        // selectedIndex must lie within spawnableVehicles, so the array order in the Inspector
        // must match the saved car indices.
        RCC.SpawnRCC(spawnableVehicles[selectedIndex], trans.position, trans.rotation, true, true, true);
    }


}
