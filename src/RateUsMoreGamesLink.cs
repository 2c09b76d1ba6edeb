/*
 * Opens web pages through Application.OpenURL: two fixed store pages, or any address passed in,
 * for example by a UI event.
 */
using UnityEngine;

public class RateUsMoreGamesLink : MonoBehaviour
{
    public void RateUsLink ()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.TorrivanGames.ESCarSimulator2019");
    }

    public void MoreGamesLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Torrivan+Games");
    }

    public void OpenURL (string val)
    {
        Application.OpenURL(val);
    }
}
