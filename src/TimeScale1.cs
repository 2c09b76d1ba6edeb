/*
 * On scene start, restores normal game speed and unpauses audio, since both persist across scene
 * loads.
 */
using UnityEngine;

public class TimeScale1 : MonoBehaviour 
{
	void Start () 
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
	}
}
