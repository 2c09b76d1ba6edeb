/*
 * Shows a floating reward line. Both Show methods write the same moneyText and reveal the canvas
 * and container that Start hides, and MoveUITextOnScreen hides them again afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingTextManager : MonoBehaviour
{
    public static FloatingTextManager Instance{get; set;}

    public GameObject floatingTextCanvas;
    public GameObject container;
    public UnityEngine.UI.Text moneyText;

    private void Awake() 
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        floatingTextCanvas.GetComponent<Canvas>().enabled = false;
        container.SetActive(false);

    }

    public void ShowMoneyFloatingText(int reward)
    {
        // The grouping pattern prints 1500 as 1,500 and prints no digits at all for 0.
        moneyText.text = "+ $ " + reward.ToString ("###,###,###,###");
        floatingTextCanvas.GetComponent<Canvas>().enabled = true;
        container.SetActive(true);
    }

    public void ShowGoldFloatingText(int reward)
    {
        moneyText.text = "+ " + reward.ToString ("###,###,###,###") + " Gold";
        floatingTextCanvas.GetComponent<Canvas>().enabled = true;
        container.SetActive(true);
    }

}
