/*
 * Orbits a camera around a target car. While iWantToAutoRotating and isCameraRotating are set, it
 * slowly turns about the target's starting position. While isDrag is set, it turns from touch
 * drags, zooms with pinch or the scroll wheel, and applies the mouse axes. Update keeps yaw in x
 * and pitch in y, rebuilds the rotation on each dragged frame, and places the camera distance
 * units behind the target, raised by yOffset. A drag during auto-rotation starts a coroutine that
 * stops rotation for autorotatePauseTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CameraMove : MonoBehaviour {

    public Transform target;

    public float distance = 4.5f;
    public int cameraSpeed = 5;
    public bool iWantToAutoRotating;
    public float autorotatePauseTime = 5f;
    public float autorotateSpeed = 0.1f;

    [Header("Left Right Speed - around the car")]
    public float xSpeed = 40f;

    [Header("Top Bottom Speed")]
    public float ySpeed = 10f;

    [Header("Pinch Speed - Zoom in Zoom Out")]
    public float pinchSpeed = 0.05f;

    public int yMaxLimit = 90;
    public int xLimMin = -90;
    public int xLimMax = 140;
    public float minDistance = 3.8f;
    public float maxDistance = 5f;

    private float lastDist;
    private float curDist;

    public int yMinLimit;
    private float x;
    private float y;
    private Vector3 point;
    private Touch touch;

    public bool isDrag;

    public bool isCameraRotating = false;
    
    // Use this for initialization
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
        
        // The orbit point is cached once here, so auto-rotation circles the target's starting
        // position even if the target later moves.
        point = target.transform.position;
        transform.LookAt(point);
    }

    void Update()
    {
        if (iWantToAutoRotating && isCameraRotating)
        {
            // Turns about world up at 20 × autorotateSpeed degrees per second. The default 0.1
            // gives 2 degrees per second. A drag pauses it for autorotatePauseTime seconds.
            transform.RotateAround(point, new Vector3(0.0f, 1.0f, 0.0f), 20 * Time.deltaTime * autorotateSpeed);
        }

        // The coroutine clears isCameraRotating before its first yield, so this starts only one
        // pause per drag until the wait ends and rotation resumes.
        if (isDrag && isCameraRotating)
        {
            StartCoroutine(PauseAutorotateFor5Seconds());
        }

        if (isDrag && target && GetComponent<Camera>())
        {
            // Yaw is re-read from the transform on each dragged frame, so turns made by
            // auto-rotation carry into manual control; pitch keeps its own accumulated value.
            Vector3 angles = transform.eulerAngles;
            x = angles.y;

            //The following code caches the distance value between the player's character and the camera
            distance += Input.GetAxis("Mouse ScrollWheel") * distance;
            // Scroll scales distance in proportion: a 0.1 wheel step at 4.5 gives 4.95, and the
            // clamp then keeps it between 3.8 and 5 with the default limits.
            distance = Mathf.Clamp(distance, minDistance, maxDistance);

            //Starting of touch control
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    touch = Input.GetTouch(0);
                    // Pixels become degrees through speed × 0.02: a 10 pixel horizontal move at
                    // xSpeed 40 adds 8 degrees of yaw.
                    x += (touch.deltaPosition.x) * xSpeed * 0.02f;
                    y -= (touch.deltaPosition.y) * ySpeed * 0.02f;
                }
                
            }

            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    //Pinch To Zoom Control
                    Touch touch0 = Input.GetTouch(0);
                    Touch touch1 = Input.GetTouch(1);

                    curDist = Vector2.Distance(touch0.position, touch1.position);

                    // Fingers spreading apart move the camera out and pinching moves it in.
                    // lastDist starts at 0, so the first measured frame always counts as
                    // spreading. This change comes after the clamp above, so it is only bounded on
                    // the next dragged frame.
                    if (curDist > lastDist)
                    {
                        distance += Vector2.Distance(touch0.deltaPosition, touch1.deltaPosition) * pinchSpeed / 10;
                    }
                    else
                    {
                        distance -= Vector2.Distance(touch0.deltaPosition, touch1.deltaPosition) * pinchSpeed / 10;
                    }

                    lastDist = curDist;
                }
            }
            
            //If the user is using two touches it will quickly assign these to both Top and Left Right values
            if (Input.touchCount == 2)
            {
                x += (Input.GetAxis("Mouse X")) * xSpeed * 0.02f;
                y -= (Input.GetAxis("Mouse Y")) * ySpeed * 0.02f;
            }

            // With the default yMinLimit of 0 and yMaxLimit of 90, pitch stays between level and
            // looking straight down from above.
            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);
            Vector3 direction = new Vector3(0, 0, -distance);
            Vector3 position = rotation * direction +
                               new Vector3(target.position.x, target.position.y + yOffset, target.position.z);
            // Vector3.Lerp clamps its fraction to 1, so the default cameraSpeed of 5 moves the
            // camera straight to the computed position each frame.
            transform.position = Vector3.Lerp(transform.position, position, cameraSpeed);
            transform.rotation = rotation;
        }
    }

    IEnumerator PauseAutorotateFor5Seconds()
    {
        isCameraRotating = false;
        yield return new WaitForSeconds(autorotatePauseTime);
        isCameraRotating = true;
    }

    public float yOffset;

    static float ClampAngle(float angle, float min, float max)
    {
        // Wraps at most once in each direction and then clamps, so the result lies between min and
        // max whenever min is not above max.
        if (angle < -360)
        {
            angle += 360;
        }

        if (angle > 360)
        {
            angle -= 360;
        }

        return Mathf.Clamp(angle, min, max);
    }
}
