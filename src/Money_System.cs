/*
 * Keeps a money total mirrored in the PlayerPrefs key PlayerTotalMoney and shows it with a dollar
 * sign. Start sets 999 in memory without touching storage. GetMoney reloads the total from
 * storage, while SetMoney and ChangeMoney add to the in-memory total and then store it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Money_System : MonoBehaviour 
{

    public Text totalMoneyTextUI;

    public int totalMoney;

	// Use this for initialization
	void Start () 
    {
        totalMoney = 999;

        UpdateMoneyText();

    }
	
    public void UpdateMoneyText()
    {
        totalMoneyTextUI.text = totalMoney.ToString();

        // Above 50, the custom format adds group separators: 1234567 becomes "$ 1,234,567".
        // Smaller values print plain, including 0, which the # pattern would render as empty.
        if (totalMoney > 50)
        {
            totalMoneyTextUI.text = "$ " + totalMoney.ToString("###,###,###,###") + "";
        }
        else
        {
            totalMoneyTextUI.text = "$ " + totalMoney.ToString() + "";
        }

    }

    /// <summary>
    /// D wipes every PlayerPrefs key, including SaveManager's save. M adds 50 to the stored total,
    /// then reloads and redraws it.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            PlayerPrefs.DeleteAll();

        }

        if (Input.GetKeyDown(KeyCode.M))
        {
            PlayerPrefs.SetInt("PlayerTotalMoney", PlayerPrefs.GetInt("PlayerTotalMoney") + 50);
            GetMoney();
            UpdateMoneyText();

        }
    }


    public int GetMoney()
    {

        totalMoney = PlayerPrefs.GetInt("PlayerTotalMoney");

        return totalMoney;
    }

    public void SetMoney(int value)
    {
        
        totalMoney = totalMoney + value;
        UpdateMoneyText();
        PlayerPrefs.SetInt("PlayerTotalMoney",totalMoney);
    }

    public void ChangeMoney(int value)
    {

        totalMoney = totalMoney + value;
        UpdateMoneyText();

        PlayerPrefs.SetInt("PlayerTotalMoney",totalMoney);
    }
}
