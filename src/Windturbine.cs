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
			// The angle wraps at 360, so it keeps its float precision over a long session.
			this.angle = (this.angle + Time.deltaTime * this.speed) % 360f;
			base.transform.localEulerAngles = new Vector3(0f, 0f, this.angle);
		}
	}

	public float speed = 80f;

	private float angle;

	private Renderer myRenderer;
}
