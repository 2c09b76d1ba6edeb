using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Serialized whole by Helper into one string. Array fields have no initializer and stay null until
/// assigned.
/// </summary>
[System.Serializable]
public class SaveState
{
    public int firstGameRun = 0;
    public int firstLevelRun = 0;


    public int speedTrapsInitialized = 0;
    public int checkPointsMissionsInitialized = 0;
    public int racerMissionsInitialized = 0;

    public int bigMoneyPickupsInitialized = 0;
    public int bigGoldPickupsInitialized = 0;
    public int achievementsInitialized = 0;


    public int money = 0;
    public int gold = 0;
    /// <summary>
    /// UnlockCarWithKm divides this by 1000 before comparing it with the unlock cost.
    /// </summary>
    public float distanceTravelled = 0f;
    public int activeGarageCar = 0;
    public int[] car;
    public int levelSelectedInGarage = 0;



    public float[] bodyR;
    public float[] bodyG;
    public float[] bodyB;
    public int[] isFirstTimeBodyColorChanged;


    public float[] wheelR;
    public float[] wheelG;
    public float[] wheelB;
    public int[] isFirstTimeWheelColorChanged;
    

    public float[] neonR;
    public float[] neonG;
    public float[] neonB;
    public int[] isFirstTimeNeonColorChanged;

    public int[] speedTrapChallenge; //3 = Unlocked (unlocked but true has 2 more status that are not relevant anymore)
    public int speedTrapsCompletedTotal = 0;
    public int[] stAchieveReward;

    public int[] checkpointsMission; //3 = Unlocked (unlocked but true has 2 more status that are not relevant anymore)

    public int[] racerMission; //3 = Unlocked (unlocked but true has 2 more status that are not relevant anymore)
    public int[] race;

    public int[] bigMoneyPickup;
    public int bigMoneyCollectedTotal = 0;
    public int[] mbAchieveReward;

    public int[] bigGoldPickup;
    public int bigGoldCollectedTotal = 0;
    public int[] gbAchieveReward;

    public int[] tdAchieveReward;


    public int currentCarToUnlockWithKm;
    public int carControls = 0; //0 = MOBILE, 1 = JOYSTICK, 2 = KEYBOARD
    public int transmissionType = 0; //0 = AUTOMATIC, 1 = MANUAL
    public int distanceUnits = 0; //0 = MI, 1 = KM
    public int carBehaviorType = 0; //0 = Arcade, 1 = Simulator Drive (low), 2 = Simulator Drift (high)
    /// <summary>
    /// New saves start at High quality.
    /// </summary>
    public int qualityGraphics = 2; //0 = Low, 1 = Medium, 2 = High
    public float cameraViewDistance = 350.0f;

    public int youtubeButtonPressed = 0;
    public int googleButtonPressed = 0;
    public int facebookButtonPressed = 0;
    public int twitterButtonPressed = 0;

    /// <summary>
    /// 0 means not yet, and SaveManager writes 3 when the flag is set. SplashScreenOK treats only 0
    /// as a policy that has not been accepted.
    /// </summary>
    public int userPurchasedNoAds = 0;
    public int userAcceptedPrivacyPolicy = 0;
}
