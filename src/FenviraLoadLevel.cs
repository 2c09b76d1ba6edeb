using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FenviraLoadLevel : MonoBehaviour
{
    public static FenviraLoadLevel Instance { get; set; }

    public GameObject LoadingPanel;
    public Slider loadingBar;

    public Text percentText;

    private AsyncOperation asyncLoad;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        LoadingPanel.SetActive(false);


    }

    /// <summary>
    /// The panel is shown before the coroutine starts, so it is visible from the first frame of the
    /// load.
    /// </summary>
    public void LoadSceneWithBar(string NextSceneToLoad)
    {
        LoadingPanel.SetActive(true);
        StartCoroutine(LoadYourAsyncSceneWithBar(NextSceneToLoad));
    }

    /// <summary>
    /// Only stores the id; no scene is loaded here.
    /// </summary>
    public void SelectLevel(int id)
    {
        // id = 0 is Spock Coupe

        // id = 1 is Ice Coupe

        SaveManager.Instance.state.levelSelectedInGarage = id;
    }

    public void RestartSceneWithBar()
    {
        LoadingPanel.SetActive(true);

        StartCoroutine(RestartYourAsyncSceneWithBar());
    }

    IEnumerator LoadYourAsyncSceneWithBar(string level)
    {
        // The Application loads the Scene in the background as the current Scene runs.
        // This is particularly good for creating loading screens.

        asyncLoad = SceneManager.LoadSceneAsync(level);

        float percentage = 0f;
        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            // Below 0.9 the bar and the text are rescaled alike. For example, progress 0.45 gives a
            // bar of 0.5 and "50%".
            if(asyncLoad.progress < 0.9f)
            {
                loadingBar.value = asyncLoad.progress / 0.9f;

                percentage = asyncLoad.progress / 0.9f * 100;
                percentText.text = ((int)percentage).ToString() + "%";

            }else
            {
                // From 0.9 both the bar and the text are rescaled, so 0.9 gives a bar of 1 and
                // "100%".
                loadingBar.value = asyncLoad.progress / 0.9f;

                percentage = asyncLoad.progress / 0.9f * 100;
                percentText.text = ((int)percentage).ToString() + "%";
            }

            yield return null;
        }
    }

    IEnumerator RestartYourAsyncSceneWithBar()
    {
        // The Application loads the Scene in the background as the current Scene runs.
        // This is particularly good for creating loading screens.

        asyncLoad = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);

        float percentage = 0f;
        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            // Same mapping as the load above: 0.45 gives a bar of 0.5 and "50%", while 0.9 gives 1
            // and "100%".
            if (asyncLoad.progress < 0.9f)
            {
                loadingBar.value = asyncLoad.progress / 0.9f;

                percentage = asyncLoad.progress / 0.9f * 100;
                percentText.text = ((int)percentage).ToString() + "%";

            }
            else
            {
                loadingBar.value = asyncLoad.progress / 0.9f;

                percentage = asyncLoad.progress / 0.9f * 100;
                percentText.text = ((int)percentage).ToString() + "%";
            }

            yield return null;
        }
    }



}
