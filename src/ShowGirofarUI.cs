/*
 * Shows the girofar button only when the saved active garage car is 39 or 41. StartGirofar is a
 * toggle that starts or stops a looping sound together with the PoliceLights siren.
 */
using UnityEngine;

public class ShowGirofarUI : MonoBehaviour
{
    public GameObject girofarButton;
    public AudioSource girofarSound;
    public bool isSoundOn;

    void Start()
    {

        if (SaveManager.Instance.state.activeGarageCar == 39 || SaveManager.Instance.state.activeGarageCar == 41)
        {
            if (girofarButton != null)
            {
                girofarButton.SetActive(true);

            }
        }
        else
        {
            if (girofarButton != null)
            {
                girofarButton.SetActive(false);

            }
        }

        isSoundOn = false;

    }

    /// <summary>
    /// isSoundOn is reset to false in Start, so the first call after loading turns the sound and
    /// siren on and the next one turns them off.
    /// </summary>
    public void StartGirofar()
    {
        if (!isSoundOn)
        {
            girofarSound.enabled = true;
            girofarSound.loop = true;
            girofarSound.Play();
            isSoundOn = true;
            PoliceLights.Instance.SetSiren(true);
        }
        else if (isSoundOn)
        {
            girofarSound.enabled = false;
            girofarSound.loop = false;
            girofarSound.Stop();
            isSoundOn = false;
            PoliceLights.Instance.SetSiren(false);

        }
    }

}
