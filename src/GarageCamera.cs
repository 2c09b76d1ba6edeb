/*
 * Eases the camera toward one of several preset points, starting at points[0], while always
 * looking at target; SwitchTarget picks another point by index.
 */
using UnityEngine;

public partial class GarageCamera : MonoBehaviour
{
    public Transform target;
    public Transform currentTarget;
    public float smoothTime = 0.3f;

    public Transform[] points;

    void Start()
    {
        currentTarget = points[0];
    }
    
    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, currentTarget.position, smoothTime * Time.deltaTime);
        transform.LookAt(target.position);
    }

    public void SwitchTarget(int id)
    {
        currentTarget = points[id];
    }
}
