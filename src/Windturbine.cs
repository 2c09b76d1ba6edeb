using UnityEngine;

public class Windturbine : MonoBehaviour
{
	private void Start()
	{
		this.angle = 0f;
		this.myRenderer = base.GetComponent<Renderer>();
	}

	private void Update()
	{
		// Hidden rotors stay frozen; isVisible counts any camera, including scene view.
		if (this.myRenderer.isVisible)
		{
			// The modulo binds to this frame's step only, so angle itself keeps growing past 360.
			this.angle += Time.deltaTime * this.speed % 360f;
			base.transform.localEulerAngles = new Vector3(0f, 0f, this.angle);
		}
	}

	public float speed = 80f;

	private float angle;

	private Renderer myRenderer;
}
