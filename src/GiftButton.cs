/*
 * Drives four social reward buttons. Start reads a saved counter for each button. When the counter
 * equals 3 it shows the pressed variant and the claimed message; otherwise it shows the active
 * button with its reward text. A tap schedules the matching ...Clicked method after 2 seconds.
 * That method swaps in the pressed state, adds the reward to the saved state, calls the
 * SaveManager hook, refreshes the on-screen balance and shows a top banner. The scene captured in
 * Start decides which balance display UpdateMoney refreshes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GiftButton : MonoBehaviour 
{	
	[Header ("YouTube")]
	public Text textSmallYT;
	public GameObject youtubeButtonPressed;
	public GameObject youtubeButton;
		
	[Header ("Google+")]
	public Text textSmallGP;
	public GameObject googleButtonPressed;	
	public GameObject googleButton;

	[Header ("Facebook")]
	public Text textSmallFB;
	public GameObject facebookButtonPressed;
	public GameObject facebookButton;

	[Header ("Twitter")]	
	public Text textSmallTW;
	public GameObject twitterButtonPressed;
	public GameObject twitterButton;
	
	public string garageSceneName;
	public string levelSceneName;
	/// <summary>
	/// Captured once in Start. UpdateMoney compares its name with garageSceneName and
	/// levelSceneName.
	/// </summary>
	Scene activeScene;

	[Header ("Reward for each action")]
	public int YouTubeReward = 10;
	public int InstagramReward = 2000;
	public int FBReward = 2000;
	public int TwitterReward = 2000;

	void Start()
	{
		// Only the exact value 3 counts as claimed. Any other stored value, including 0, shows the
		// claimable button.
		if(SaveManager.Instance.state.youtubeButtonPressed == 3)
		{
			youtubeButton.SetActive(false);
			youtubeButtonPressed.SetActive(true);
			textSmallYT.text = "You have already claimed your reward";
		}

		else
		{
			youtubeButton.SetActive(true);
			youtubeButtonPressed.SetActive(false);
			textSmallYT.text = "Subscribe us to earn <color=orange><b> " + YouTubeReward + " GOLD</b></color>";
		}

		if(SaveManager.Instance.state.googleButtonPressed == 3)
		{
			googleButton.SetActive(false);
			googleButtonPressed.SetActive(true);
			textSmallGP.text = "You have already claimed your reward";
		}

		else
		{
			googleButton.SetActive(true);
			googleButtonPressed.SetActive(false);
			textSmallGP.text = "Follow us to earn <color=lime><b> " + InstagramReward + "</b></color> game coins";
		}

		if(SaveManager.Instance.state.facebookButtonPressed == 3)
		{
			facebookButton.SetActive(false);
			facebookButtonPressed.SetActive(true);
			textSmallFB.text = "You have already claimed your reward";
		}

		else
		{
			facebookButton.SetActive(true);
			facebookButtonPressed.SetActive(false);
			textSmallFB.text = "Like us to earn <color=lime><b> " + FBReward + "</b></color> game coins";
		}

		if(SaveManager.Instance.state.twitterButtonPressed == 3)
		{
			twitterButton.SetActive(false);
			twitterButtonPressed.SetActive(true);
			textSmallTW.text = "You have already claimed your reward";
		}

		else
		{
			twitterButton.SetActive(true);
			twitterButtonPressed.SetActive(false);
			textSmallTW.text = "Follow us to earn <color=lime><b> " + TwitterReward + "</b></color> game coins";
		}

		activeScene = SceneManager.GetActiveScene();
	}

	//YouTube Button
	public void OnClickWait_YoutubeButton()
	{
		// The reward is delayed 2 s, presumably while the page opens. Taps inside that window
		// queue nothing more, so the reward is paid once.
		if(!IsInvoking("YoutubeButtonClicked"))
			Invoke("YoutubeButtonClicked", 2.0f);
	}

	//GooglePlus Button
	public void OnClickWait_GoogleButton()
	{
		if(!IsInvoking("GoogleButtonClicked"))
			Invoke("GoogleButtonClicked", 2.0f);
	}

	//Facebook Button
	public void OnClickWait_FacebookButton()
	{
		if(!IsInvoking("FacebookButtonClicked"))
			Invoke("FacebookButtonClicked", 2.0f);
	}

	//Twitter Button
	public void OnClickWait_TwitterButton()
	{
		if(!IsInvoking("TwitterButtonClicked"))
			Invoke("TwitterButtonClicked", 2.0f);
	}

	/// <summary>
	/// Runs from the Invoke scheduled by the click handler. The reward goes to state.gold, so the
	/// gold banner variant is used and its icons match the currency.
	/// </summary>
	void YoutubeButtonClicked()
	{
		youtubeButton.SetActive(false);
		youtubeButtonPressed.SetActive(true);		
		textSmallYT.text = "You have already claimed your reward";
		SaveManager.Instance.state.gold += YouTubeReward;
		SaveManager.Instance.OnClickYoutubeButtonPressed();
		UpdateMoney();
		TopNotificationBarManager.Instance.ShowTopNotificationAdForGold("GIFT", YouTubeReward);
	}	

	/// <summary>
	/// This button pays InstagramReward into money, not gold, and uses the money banner.
	/// </summary>
	void GoogleButtonClicked()
	{
		googleButton.SetActive(false);
		googleButtonPressed.SetActive(true);		
		textSmallGP.text = "You have already claimed your reward";
		SaveManager.Instance.state.money += InstagramReward;	
		SaveManager.Instance.OnClickGoogleButtonPressed();
		UpdateMoney();
		TopNotificationBarManager.Instance.ShowTopNotificationForMoney("GIFT", InstagramReward);
	}

	void FacebookButtonClicked()
	{
		facebookButton.SetActive(false);
		facebookButtonPressed.SetActive(true);		
		textSmallFB.text = "You have already claimed your reward";
		SaveManager.Instance.state.money += FBReward;
		SaveManager.Instance.OnClickFacebookButtonPressed();
		UpdateMoney();
		TopNotificationBarManager.Instance.ShowTopNotificationForMoney("GIFT", FBReward);
	}

	void TwitterButtonClicked()
	{
		twitterButton.SetActive(false);
		twitterButtonPressed.SetActive(true);		
		textSmallTW.text = "You have already claimed your reward";
		SaveManager.Instance.state.money += TwitterReward;
		SaveManager.Instance.OnClickTwitterButtonPressed();
		UpdateMoney();
		TopNotificationBarManager.Instance.ShowTopNotificationForMoney("GIFT", TwitterReward);
	}

	/// <summary>
	/// If the active scene matches neither configured name, no balance text is refreshed, although
	/// the state value has already been increased.
	/// </summary>
	void UpdateMoney()
	{
		if(activeScene.name == garageSceneName)
		{
			GarageManager.Instance.UpdateMoneyText();
		}

		else if(activeScene.name == levelSceneName)
		{
			UIDashboardInputs.Instance.UpdateMoneyText();
		}
	}
}
