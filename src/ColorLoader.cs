/*
 * Applies the saved paint colour to a car material on start. It reads the PlayerPrefs integer
 * stored under "CarColor" plus this car's CarID.
 */
using UnityEngine;

public class ColorLoader : MonoBehaviour
{
    public Color[] Colors;
    public Material mat;
    public string CarID;

    void Start()
    {
        // A missing key reads as 0, giving Colors[0]. Values 0 to 7 pick that index, and any other
        // value leaves the material colour unchanged.
        if (PlayerPrefs.GetInt("CarColor" + CarID) == 0)
        {
            mat.color = Colors[0];
        }
        
        if (PlayerPrefs.GetInt("CarColor" + CarID) == 1)
        {
            mat.color = Colors[1];
        }
        
        if (PlayerPrefs.GetInt("CarColor" + CarID) == 2)
        {
            mat.color = Colors[2];
        }
        
        if (PlayerPrefs.GetInt("CarColor" + CarID) == 3)
        {
            mat.color = Colors[3];
        }
        
        if (PlayerPrefs.GetInt("CarColor" + CarID) == 4)
        {
            mat.color = Colors[4];
        }
        
        if (PlayerPrefs.GetInt("CarColor" + CarID) == 5)
        {
            mat.color = Colors[5];
        }
        
        if (PlayerPrefs.GetInt("CarColor" + CarID) == 6)
        {
            mat.color = Colors[6];
        }
        
        if (PlayerPrefs.GetInt("CarColor" + CarID) == 7)
        {
            mat.color = Colors[7];
        }
    }
}
