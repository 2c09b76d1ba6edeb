using UnityEngine;
using UnityEngine.UI;

// shows a window when there is an error with the video player
public class VideoUnavailableUIWindow : MonoBehaviour
{
    public static VideoUnavailableUIWindow Instance { get; set; }

    [Header("Main Canvas UI > NoVideoAvailableCanvas")]
    public GameObject noVideoAvailableCanvas;
    public Button okButton;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The OK button closes the window.
        okButton.onClick.AddListener(() => HideWindow()); // HideWindow if OK button is pressed
    }

    /// <summary>
    /// Shows and hides the window by toggling its Canvas component, so the object stays active.
    /// </summary>
    public void ShowWindow()
    {
        noVideoAvailableCanvas.GetComponent<Canvas>().enabled = true;
    }

    public void HideWindow()
    {
        noVideoAvailableCanvas.GetComponent<Canvas>().enabled = false;
    }
}
