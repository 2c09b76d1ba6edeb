/*
 * Saves a chosen colour index for the current car and repaints the Player-tagged car's ColorLoader
 * material right away.
 */
using UnityEngine;

public class ColorPickerButtons : MonoBehaviour
{
    public Color[] Colors;

    public void SetColor(int id)
    {
        PlayerPrefs.SetInt("CarColor" + PlayerPrefs.GetInt("CarID").ToString(), id);
        GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<ColorLoader>().mat.color = Colors[id];
    }
}
