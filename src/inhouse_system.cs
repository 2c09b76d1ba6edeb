using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml;
using System.Collections.Generic;
using System;

public class inhouse_system : MonoBehaviour
{
	[Header ("URL location for XML file")]
	public string inhouse_link;

	[Header ("Unit Name in XML file")]
	public string ad_name;

	public Image ad_unit;

	public XmlDocument Game_Data;

	public Texture2D ad_texture;
	string android_ad_link;

	string iOS_ad_link;
	string icon_link;

	[Header ("Canvas > InHouseAdsSystem Panel")]
	public GameObject InHouseSystem;
	
	void Start () 
	{
		// Resets the shown flag once the day of year differs from the stored "day_seen", so the ad
		// can load again on a new day. Nothing here writes "day_seen", so it stays at its default
		// of 0 unless set elsewhere.
		if(DateTime.Now.DayOfYear != PlayerPrefs.GetInt("day_seen"))
		{
			PlayerPrefs.SetInt("InHouseAd_shown", 0);
		}

		// With no connection the panel is hidden at once. Other reachability values fall through
		// both branches and leave the panel as it is in the scene.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			InHouseSystem.SetActive(false);
		}
		
		//If the user is connected to the internet (any type of connection), try loading the ad.
		else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) 
		{
			//If the ad has not been shown today, load it
			if(PlayerPrefs.GetInt("InHouseAd_shown") == 0)
			{	
				//Start loading on Startup
				load_file ();
			}
			else
			{
				InHouseSystem.SetActive(false);
			}
		}

	}

	public void load_file()
	{
		// The first pass fetches the XML feed (flag true). Parsing it then starts a second pass
		// that fetches the icon.
		StartCoroutine (assign_texture(inhouse_link, true));
	}
	
	void read_xml()
	{
			// get the collection of ad_units elements
			XmlNodeList ListAll = Game_Data.GetElementsByTagName("ad_units");
			// Only direct children of each "ad_units" element are treated as ad units.
			foreach(XmlNode childNode in ListAll)
			{
				// Foreach element get the children (which are the ad units)
				foreach(XmlNode unit in childNode)
				{
					get_unit(unit);
				}			
			}
	}
	
	void get_unit(XmlNode unit)
	{
		// A node without a "name" attribute, such as a comment or text node, is skipped.
		if(unit.Attributes?["name"]?.Value == ad_name)
		{
			foreach(XmlNode child in unit.ChildNodes)
			{
					if(child.Name == "page_link")
					{
						android_ad_link = child.InnerText;
					}

					if(child.Name == "page_link_2")
					{
						iOS_ad_link = child.InnerText;
					}

					if(child.Name == "icon_link")
					{
						icon_link = child.InnerText;
					}
			}
			// The icon is requested even if no "icon_link" child was found, in which case the URL
			// is null.
			StartCoroutine (assign_texture(icon_link, false));
		}
	}
	
	IEnumerator assign_texture(string url, bool loading_xml)
	{

				if(loading_xml == true)
				{
					WWW www = new WWW(url);
					yield return www;
					string xml = www.text;
				
					XmlDocument xmlDoc = new XmlDocument();
					// No resolver is set, so external entities and DTDs named in the downloaded
					// feed are not fetched.
					xmlDoc.XmlResolver = null;
					// An empty or failed download gives an empty or malformed string, and LoadXml
					// throws. The coroutine then stops, and the ad never appears.
					xmlDoc.LoadXml(xml); // load the file.
					Game_Data = xmlDoc;

					www.Dispose();
					www = null;
				
					read_xml();
				}
	
				else
				{


				WWW www = new WWW(url);
				
				yield return www;
				
				// A failed icon download, or a feed without an icon link, hides the panel instead of
				// showing an empty image as the ad.
				if (!string.IsNullOrEmpty(www.error))
				{
					InHouseSystem.SetActive(false);
					www.Dispose();
					yield break;
				}
				
				// ad_texture must be assigned in the Inspector, because the image is loaded into
				// that existing texture. The texture is resized to fit the image.
				www.LoadImageIntoTexture(ad_texture);
				
				// The pivot at (0.5, 0.5) centres the sprite, and the rect covers the whole loaded
				// texture.
				Sprite img = Sprite.Create(ad_texture, new Rect(0, 0, ad_texture.width, ad_texture.height), new Vector2(0.5f, 0.5f));
				ad_unit.sprite = img;

				www.Dispose();
				www = null;
				}
	}
	
	public void click_ad()
	{
		//Open Google Play
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + android_ad_link);
	}
}
