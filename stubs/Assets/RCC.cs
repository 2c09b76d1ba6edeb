// Replacement for the Realistic Car Controller asset, written from its callers in src/. Driving physics is not
// rebuilt: speed, RPM, gear, fuel and position are state that the host sets; the calls set engine, control and
// settings as asked.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool externalController;
    public bool engineRunning;
    public bool lowBeamHeadLightsOn;
    public float speed;
    public float engineRPM;
    public int direction = 1;
    public int currentGear;
    public bool changingGear;
    public bool NGear;
    public float NoS = 100f;
    public float fuelTank = 60f;
    public float fuelTankCapacity = 60f;
    public float damage;
    public bool smokeParticle;
    public bool exhaustFlame;

    public void StartEngine() { engineRunning = true; }
    public void StartEngineFenvira() { StartEngine(); }
    public void KillEngine() { engineRunning = false; }
    public void SetCanControl(bool state) { canControl = state; }
    public void PreviewSmokeParticle(bool state) { smokeParticle = state; }

    // Puts the car back on its wheels where it stands, at rest.
    public void ResetCarFenvira()
    {
        transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
        speed = 0f;
    }
}

public class RCC_SceneManager : MonoBehaviour
{
    static RCC_SceneManager instance;
    public static RCC_SceneManager Instance => instance ? instance : instance = new GameObject("RCC_SceneManager").AddComponent<RCC_SceneManager>();
    public RCC_CarControllerV3 activePlayerVehicle;
}

public class RCC_Settings
{
    public enum MobileController { TouchScreen, Gyro, SteeringWheel, Joystick }
    public enum Units { KMH, MPH }
    public enum BehaviorType { Simulator, Racing, SemiArcade, Drift, Fun, Custom }

    public static RCC_Settings Instance { get; } = new RCC_Settings();
    public MobileController mobileController;
    public Units units;
    public BehaviorType behaviorType;
    public bool useAutomaticGear = true;
    public bool dontUseAnyParticleEffects;
    public bool dontUseSkidmarks;
}

public static class RCC
{
    /// <summary>
    /// Realistic Car Controller instantiates a new copy of the vehicle at the given pose. This stub
    /// moves and activates the passed object itself, so two spawns from the same entry give back
    /// one car.
    /// </summary>
    public static RCC_CarControllerV3 SpawnRCC(RCC_CarControllerV3 vehicle, Vector3 position, Quaternion rotation, bool registerAsPlayerVehicle, bool isControllable, bool isEngineRunning)
    {
        vehicle.transform.position = position;
        vehicle.transform.rotation = rotation;
        vehicle.gameObject.SetActive(true);
        if (registerAsPlayerVehicle) RCC_SceneManager.Instance.activePlayerVehicle = vehicle;
        vehicle.SetCanControl(isControllable);
        SetEngine(vehicle, isEngineRunning);
        return vehicle;
    }

    public static void DeRegisterPlayerVehicle() { RCC_SceneManager.Instance.activePlayerVehicle = null; }
    public static void SetControl(RCC_CarControllerV3 vehicle, bool isControllable) { vehicle.SetCanControl(isControllable); }
    public static void SetEngine(RCC_CarControllerV3 vehicle, bool engineState) { if (engineState) vehicle.StartEngine(); else vehicle.KillEngine(); }
    public static void SetMobileController(RCC_Settings.MobileController mobileController) { RCC_Settings.Instance.mobileController = mobileController; }
    public static void SetUnits(RCC_Settings.Units units) { RCC_Settings.Instance.units = units; }
}

public static class RCC_Customization
{
    public static void SetExhaustFlame(RCC_CarControllerV3 vehicle, bool state) { vehicle.exhaustFlame = state; }
    public static void Repair(RCC_CarControllerV3 vehicle) { vehicle.damage = 0f; }
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, WHEEL, FIXED, CINEMATIC, TOP }
    public CameraMode cameraMode;
    public float targetFieldOfView = 60f;
    public bool useCinematicCameraMode;
    public void ChangeCamera(CameraMode mode) { cameraMode = mode; }
}

public class RCC_CinematicCamera : MonoBehaviour
{
    public GameObject pivot;
    public float targetFOV = 60f;
}

public class RCC_AIWaypointsContainer : MonoBehaviour { }

public class RCC_AICarController : MonoBehaviour
{
    public RCC_AIWaypointsContainer waypointsContainer;
}
