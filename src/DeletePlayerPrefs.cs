/*
 * Polls keys each frame: D erases all PlayerPrefs, M adds 1500000 money, G adds 1000 gold.
 */
using UnityEngine;

public class DeletePlayerPrefs : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            PlayerPrefs.DeleteAll();

            Debug.Log("DeletePlayerPrefs.cs >>> UPDATE () >>> PlayerPrefs.DeleteAll()");
        }

        if (Input.GetKeyDown(KeyCode.M))
        {
            // This changes the state in memory; nothing here saves it.
            SaveManager.Instance.state.money += 1500000;

            GarageManager.Instance.UpdateMoneyText();
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            SaveManager.Instance.state.gold += 1000;

            GarageManager.Instance.UpdateMoneyText();
        }
    }
}
