/*
 * Makes a parallax layer. Every LateUpdate it measures how far the camera moved in x and y since
 * the last frame and publishes that step as delta. It then shifts this object by delta, scaled per
 * axis by deltaZarib.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour {

	private Vector3 temp;
	private Rigidbody2D body2d;

	public Transform cameraTransform;
	private Vector3 cameraLastPosition = new Vector3( 0, 0, 0);
	private Vector3 cameraNewPosition = new Vector3( 0, 0, 0);

	public Vector2 delta = new Vector2( 0, 0);
	public Vector2 deltaZarib = new Vector2( 0, 0);
	// Use this for initialization
	void Start ()
	{
		temp = gameObject.transform.position;

		cameraLastPosition.x = this.cameraTransform.position.x;
		cameraLastPosition.y = this.cameraTransform.position.y;
	}

	/// <summary>
	/// LateUpdate runs after every Update, so the camera has already moved this frame when the step
	/// is measured.
	/// </summary>
	void LateUpdate()
	{
		cameraNewPosition.x = this.cameraTransform.position.x;
		cameraNewPosition.y = this.cameraTransform.position.y;

		delta.x = cameraNewPosition.x - cameraLastPosition.x;
		delta.y = cameraNewPosition.y - cameraLastPosition.y;

		cameraLastPosition.x = this.cameraTransform.position.x;
		cameraLastPosition.y = this.cameraTransform.position.y;

		// Example: if the camera moved 2 in x and deltaZarib.x is 0.5, the layer moves 1. A factor
		// of 1 keeps the layer fixed on screen, while 0 leaves it still in the world. z stays as
		// read in Start.
		temp.x = transform.position.x +  delta.x * deltaZarib.x;
		temp.y = transform.position.y +  delta.y * deltaZarib.y;

		transform.position = temp;
	}
}
