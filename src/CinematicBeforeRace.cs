/*
 * Hands the gameplay camera to an animated cinematic rig before a race and gives it back
 * afterwards. StartCinematicRace detaches the rig, turns off the camera's own control, parents the
 * camera to the rig's pivot and starts the Animator; StopCinematicRace undoes this and returns to
 * third-person view.
 */
using Doozy.Engine.UI;
using UnityEngine;

public class CinematicBeforeRace : MonoBehaviour
{
    public RCC_Camera rccCameraGameObject;
    public RCC_CinematicCamera cinematicCamFenvira;

    public static CinematicBeforeRace Instance { get; set; }



    void Awake () {
        Instance = this;
	}
	

    public void StartCinematicRace()
    {

        // The rig is detached to the scene root, so the parent's movement does not also move it
        // during the animation.
        if (cinematicCamFenvira.transform.parent != null)
            cinematicCamFenvira.transform.SetParent(null);

        rccCameraGameObject.targetFieldOfView = cinematicCamFenvira.targetFOV;
        rccCameraGameObject.useCinematicCameraMode = true;
        // The camera is disabled before being parented, so its own update stops moving it and it
        // follows only the animated pivot.
        rccCameraGameObject.enabled = false;
        // With false, the camera keeps local values, and the next two lines zero them so it sits
        // exactly at the pivot.
        rccCameraGameObject.transform.SetParent(cinematicCamFenvira.pivot.transform, false);
        rccCameraGameObject.transform.localPosition = Vector3.zero;
        rccCameraGameObject.transform.localRotation = Quaternion.identity;
        rccCameraGameObject.targetFieldOfView = 30;
        gameObject.GetComponent<Animator>().SetBool("shouldStart", true);
    }

    public void StopCinematicRace()
    {
        // Detaching first lets the re-enabled camera place itself again in third-person mode.
        if (rccCameraGameObject.transform.parent != null)
            rccCameraGameObject.transform.SetParent(null);

        rccCameraGameObject.ChangeCamera(RCC_Camera.CameraMode.TPS);
        rccCameraGameObject.useCinematicCameraMode = false;
        rccCameraGameObject.enabled = true;
        gameObject.GetComponent<Animator>().SetBool("shouldStart", false);
    }

}
