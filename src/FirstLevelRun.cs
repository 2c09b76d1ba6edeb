using UnityEngine;

public class FirstLevelRun : MonoBehaviour
{
   // Start is called before the first frame update
    void Start()
    {
        // Only 0 is replaced with 3; any other value is left unchanged.
        if(SaveManager.Instance.state.firstLevelRun == 0)
        {
            SaveManager.Instance.state.firstLevelRun = 3;
        }

     
    }

}
