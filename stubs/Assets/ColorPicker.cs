// Replacement for the colour picker asset, written from its callers in src/: setting CurrentColor fires onValueChanged.
using UnityEngine;
using UnityEngine.Events;

public class ColorPicker : MonoBehaviour
{
    Color current = Color.white;
    public UnityEvent<Color> onValueChanged = new UnityEvent<Color>();

    public Color CurrentColor
    {
        get { return current; }
        set { current = value; onValueChanged.Invoke(value); }
    }
}
