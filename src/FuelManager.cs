/*
 * Drives a refuel panel. The refuel button starts a one-second fill of fuelSlider and, half a
 * second later, an interstitial ad. A full slider swaps in the completed button, whose handler
 * fills the active vehicle's tank, hides the panel, resets the buttons and restarts the engine.
 * Players whose save flag userPurchasedNoAds is 3 skip the panel and are refuelled at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FuelManager : MonoBehaviour
{
    public static FuelManager Instance{get; set;}

	[Header ("Canvas player controls")]
	public GameObject fuelCanvas;

    public Slider fuelSlider;
    public Button startRefuelButton;
    public Button refuelCompleted;

    public bool startFueling;
    
    private float totalSliderTime;

    private void Awake() 
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        fuelSlider.value = 0f;
        refuelCompleted.gameObject.SetActive(false);
 
    }

    // Update is called once per frame
    void Update()
    {
        if(startFueling)
        {
           fuelSlider.value = 0f;

            totalSliderTime += Time.deltaTime;
            // Dividing by one second makes the fill take one second. Lerp clamps its input, so at
            // 0.5 s the value is 0.5, and from 1 s on it stays at 1.
            fuelSlider.value = Mathf.Lerp(0, 1, totalSliderTime / 1f);

        }


        // This check clears startFueling, so the button swap happens in only one frame per refuel.
        if(fuelSlider.value  >= 1 && startFueling)
        {  
            startFueling = false;
            startRefuelButton.gameObject.SetActive(false);
            refuelCompleted.gameObject.SetActive(true);
        }        
    }

    public void ShowFuelPanel()
    {
        if (SaveManager.Instance.state.userPurchasedNoAds != 3)
        {
            fuelCanvas.GetComponent<Canvas>().enabled = true;
        }
        else
        {
            OnButtonClickRefuelCompleted();
        }
    }


     public void OnButtonClickRefuelCar()
    {
        // Resetting the elapsed time makes each refuel start again from an empty slider.
        totalSliderTime = 0;
        startFueling = true;
        startRefuelButton.interactable = false; 
        StartCoroutine (ShowAds());             // Adauga advertisement cu un delay pt final
    }


    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.5f);
        AdManagerGameplay.Instance.ShowInterstitial();

    }

     public void OnButtonClickRefuelCompleted()  // e apelat si din ShowFuelPanel pentru cei care au No Ads
    {
       
        RCC_SceneManager.Instance.activePlayerVehicle.fuelTank = RCC_SceneManager.Instance.activePlayerVehicle.fuelTankCapacity;
        fuelCanvas.GetComponent<Canvas>().enabled = false;

       
        fuelSlider.value = 0f;
        refuelCompleted.gameObject.SetActive(false);
        startRefuelButton.gameObject.SetActive(true);
        startRefuelButton.interactable = true; 

        RCC_SceneManager.Instance.activePlayerVehicle.StartEngine(); // porneste motorul masinii
    }

}
