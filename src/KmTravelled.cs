using UnityEngine;
using UnityEngine.SceneManagement;


public partial class KmTravelled : MonoBehaviour
{
    private WheelCollider anyWheelCollider;
    private bool isGrounded;
    private Vector3 lastPosition;

    Scene m_Scene;
    private string garageSceneName = "Garage";

    const float defaultTimeInterval = 25f;

    // Start is called before the first frame update
    void Start()
    {
        m_Scene = SceneManager.GetActiveScene();
        if (m_Scene.name == garageSceneName)
        {
            // Returning here leaves anyWheelCollider unset, so Update must return early in this
            // scene too.
            return; // Nu calculeaza distanta parcursa in Garaj
        }
        anyWheelCollider = GetComponentInChildren<WheelCollider>();
        lastPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Scene.name == garageSceneName)
        {
            return; // Nu calculeaza distanta parcursa in Garaj
        }
        WheelHit wheelHit;
        // Only the first wheel collider found is checked for ground contact.
        isGrounded = anyWheelCollider.GetGroundHit(out wheelHit);

        if (isGrounded)
        {
            SaveManager.Instance.state.distanceTravelled += Vector3.Distance(transform.position, lastPosition);
        }
        // Updated every frame, even while airborne, so distance covered in the air is never added
        // later.
        lastPosition = transform.position;
    }

}
