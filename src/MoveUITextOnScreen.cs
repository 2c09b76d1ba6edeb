/*
 * Each time the object is enabled, shows TextToMove, waits a second and slides it toward
 * endPositionGO. It then hides the text, waits two more seconds, returns it to the cached start
 * position and hides FloatingTextManager's container and canvas. Disabling stops the run and puts
 * the text back at the start, visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class MoveUITextOnScreen : MonoBehaviour
{
    public GameObject TextToMove;
    public GameObject startPositionGO;
    public GameObject endPositionGO;
    public float speed = 500.0f;
    private Vector3 startPosition;

    private void Awake() 
    {
        startPosition = startPositionGO.transform.position;

    }

    void OnEnable()
    {
        // Starting the coroutine by name lets OnDisable stop it with the same string.
        StartCoroutine("UIcoroutine");
    }

    void OnDisable()
    {
        StopCoroutine("UIcoroutine");
        
        TextToMove.transform.position = startPosition;
        TextToMove.SetActive(true);
    }

    IEnumerator UIcoroutine()
    {
        TextToMove.SetActive(true);
        yield return new WaitForSeconds(1);

        while (Vector3.Distance(TextToMove.transform.position, endPositionGO.transform.position) > 1.0f)
        {
            // Each step moves at most speed times deltaTime, about 8 units at 500 and 60 fps. The
            // loop ends within one unit of the target, and the line after it snaps the rest.
            TextToMove.transform.position = Vector3.MoveTowards(TextToMove.transform.position, endPositionGO.transform.position, Time.deltaTime * speed);
            yield return new WaitForSeconds(0.02f);
        }

        TextToMove.transform.position = endPositionGO.transform.position;
        TextToMove.SetActive(false);
        yield return new WaitForSeconds(1);
        TextToMove.SetActive(false);
        yield return new WaitForSeconds(1);

        TextToMove.transform.position = startPosition;
        TextToMove.SetActive(false);
        FloatingTextManager.Instance.container.SetActive(false);
        FloatingTextManager.Instance.floatingTextCanvas.GetComponent<Canvas>().enabled = false;
    }
}
