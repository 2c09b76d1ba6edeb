using UnityEngine;

public class LightPolesDown : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The sleeping rigidbody stays still until a collision or force wakes it.
        gameObject.GetComponent<Rigidbody>().Sleep();
	}
}
