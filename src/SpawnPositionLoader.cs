/*
 * Turns every spawn marker off, then activates only the one at the saved level index, which must
 * be within spawnPositions.
 */
using UnityEngine;

public class SpawnPositionLoader : MonoBehaviour
{
    public GameObject[] spawnPositions;

    private void Awake()
    {

        for (int i = 0; i < spawnPositions.Length; i++)
        {
            spawnPositions[i].SetActive(false);
        }

        spawnPositions[SaveManager.Instance.state.levelSelectedInGarage].SetActive(true);
    }
}
