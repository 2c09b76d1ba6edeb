/*
 * Runs the splash flow. After delay seconds it asks for privacy policy acceptance, or else for ad
 * consent, or else goes straight to loading NextSceneToLoad with a progress bar. The buttons on
 * those panels continue the same chain. Each path that hides the panel initializes Advertisements
 * and starts the async scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreenOK : MonoBehaviour 
{

    public string NextSceneToLoad;
    public Slider loadingBar;
    public Text percentText;
    AsyncOperation asyncLoad;

    public GameObject GDPRPanel;
    public GameObject WindowGDPR;
    public GameObject WindowUserConsentAds;

    public float delay = 3f;

	// Use this for initialization
	void Start ()
	{
        StartCoroutine(ShowGDPR());
    }


    /// <summary>
    /// Privacy acceptance is checked first, with 0 meaning not accepted, and ad consent only after
    /// it, so exactly one window or none is shown.
    /// </summary>
    IEnumerator ShowGDPR ()
    {

        yield return new WaitForSeconds(delay);

        if (SaveManager.Instance.state.userAcceptedPrivacyPolicy == 0)
        {
            GDPRPanel.SetActive(true);
            WindowGDPR.SetActive(true);
            WindowUserConsentAds.SetActive(false);
        }
        else if (Advertisements.Instance.UserConsentWasSet() == false)
        {
            GDPRPanel.SetActive(true);
            WindowGDPR.SetActive(false);
            WindowUserConsentAds.SetActive(true);
        }
        else
        {
            GDPRPanel.SetActive(false);
            StartCoroutine(LoadYourAsyncSceneWithBar(NextSceneToLoad));

            Advertisements.Instance.Initialize();
        }
    }

    /// <summary>
    /// Unity reports load progress only up to 0.9 before the scene activates, so dividing by 0.9
    /// maps it to the 0–1 range. Progress 0.45 gives a bar value of 0.5 and the text 50%. Both
    /// branches compute the same values.
    /// </summary>
    IEnumerator LoadYourAsyncSceneWithBar(string level)
    {
        asyncLoad = SceneManager.LoadSceneAsync(level);

        float percentage = 0;

        while (!asyncLoad.isDone)
        {
            if (asyncLoad.progress < 0.9f)
            {
                loadingBar.value = asyncLoad.progress / 0.9f;
                percentage = (asyncLoad.progress / 0.9f * 100);
                percentText.text = (int)percentage + "%";
            }
            else
            {
                loadingBar.value =  (asyncLoad.progress / 0.9f);
                percentage = (asyncLoad.progress / 0.9f * 100);
                percentText.text = (int)percentage + "%";
            }

            yield return null;
        }
    }



    /// <summary>
    /// Stores the acceptance, then moves on to the ad consent window. If consent was already given
    /// earlier, it loads the next scene directly instead.
    /// </summary>
    public void AcceptButtonPressed()
    {
        SaveManager.Instance.PrivacyPolicyAccepted();

        if (Advertisements.Instance.UserConsentWasSet() == false)
        {
            GDPRPanel.SetActive(true);
            WindowGDPR.SetActive(false);
            WindowUserConsentAds.SetActive(true);
        }
        else
        {
            GDPRPanel.SetActive(false);
            StartCoroutine(LoadYourAsyncSceneWithBar(NextSceneToLoad));

            Advertisements.Instance.Initialize();
        }

    }

    /// <summary>
    /// Consent is set before Initialize, so ads start with the player's choice. NoButtonPressed
    /// does the same with false.
    /// </summary>
    public void YesButtonPressed()
    {
        Advertisements.Instance.SetUserConsent(true);

        Advertisements.Instance.Initialize();
        GDPRPanel.SetActive(false);

        StartCoroutine(LoadYourAsyncSceneWithBar(NextSceneToLoad));
    }

    public void NoButtonPressed()
    {
        Advertisements.Instance.SetUserConsent(false);

        Advertisements.Instance.Initialize();
        GDPRPanel.SetActive(false);

        StartCoroutine(LoadYourAsyncSceneWithBar(NextSceneToLoad));
    }

    public void CloseAppButtonPressed()
    {
        Application.Quit();
    }

    public void OpenURL (string val)
    {
        Application.OpenURL(val);
    }
}
