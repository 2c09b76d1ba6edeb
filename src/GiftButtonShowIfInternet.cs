using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftButtonShowIfInternet : MonoBehaviour 
{
	public Button GiftButton;
	public GameObject GiftPanel;
	public GameObject NoInternetText;

	void Start () 
	{
	}
	
	public void CheckInternetConnection()
	{			
		//if Internet is NOT connected, show the no internet screen
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			// Each tap while offline starts another 4 s coroutine. The button is disabled
			// meanwhile, which limits the overlap.
			StartCoroutine(ShowNoInternetScreen());
		}

		//else if Internet is Connected, show Gift Panel
		else
		{
			ShowGiftPanel();
		}
	}

	//Disable GiftButton interactability for 4 seconds when there is NO INTERNET
	IEnumerator ShowNoInternetScreen()
	{
		NoInternetText.SetActive(true);	
		GiftButton.interactable = false;	
		Debug.Log("GiftButton is NOT active");

		yield return new WaitForSeconds(4f);

		NoInternetText.SetActive(false);
		GiftButton.interactable = true;
		
	}
	
	//This is called when there is INTERNET
	void ShowGiftPanel()
	{
		// The panel opens only after reachability is checked. Reachability reports the network
		// type and does not prove the internet can be reached.
		GiftPanel.SetActive(true);
		NoInternetText.SetActive(false);
	}

	void ShowNoInternet()
	{
		NoInternetText.SetActive(true);
	}
}
