using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Tells scripts shared by several scenes, such as IAPManager, which scene is running.
/// </summary>
public class WhatSceneAreWeIn : MonoBehaviour
{
    public static WhatSceneAreWeIn Instance { get; set; }

    string garageSceneName = "Garage";

    private void Awake()
    {
        Instance = this;
    }

    public bool IsThisGarageScene()
    {
        return SceneManager.GetActiveScene().name == garageSceneName;
    }
}
