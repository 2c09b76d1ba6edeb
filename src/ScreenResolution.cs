/*
 * On Awake, switches to full screen at xx by yy pixels and forces the main camera to a 16:9 aspect
 * ratio.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScreenResolution : MonoBehaviour
{
    //Changing screen resolution

    [Header("Main Menu screen resolution")]
    public int xx = 1280;
    public int yy = 720;


    private void Awake ()
    {
        Screen.SetResolution(xx, yy, true);
        Camera.main.aspect = 1.7777778f;
    }
}
