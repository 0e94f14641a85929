using UnityEngine;

/// <summary>
/// The player car's controller. While activeControl is on, the "Vertical" axis drives the car
/// forward or back and the "Horizontal" axis turns it, through its Rigidbody; off, no input reaches
/// the car. speed is read each fixed step from the Rigidbody.
/// </summary>
public class VehicleControl : MonoBehaviour {

	public bool activeControl = false;
	/// <summary>
	/// km/h, negative while the car rolls backwards.
	/// </summary>
	public float speed;

	public float maxSpeed = 120f;
	public float maxReverseSpeed = 30f;
	/// <summary>
	/// km/h gained per second at full throttle.
	/// </summary>
	public float acceleration = 40f;
	/// <summary>
	/// Degrees per second at full lock, reached from 10 km/h on.
	/// </summary>
	public float steerSpeed = 60f;

	void FixedUpdate () {
		Rigidbody body = GetComponent<Rigidbody> ();
		float direction = Vector3.Dot (body.velocity, transform.forward) < 0f ? -1f : 1f;
		speed = body.velocity.magnitude * 3.6f * direction;

		if (activeControl) {
			speed = Mathf.Clamp (speed + Input.GetAxis ("Vertical") * acceleration * Time.deltaTime, -maxReverseSpeed, maxSpeed);
			// The turn follows the direction of travel, so a car that backs up steers the other way.
			transform.Rotate (0f, Input.GetAxis ("Horizontal") * steerSpeed * Time.deltaTime * Mathf.Clamp (speed / 10f, -1f, 1f), 0f);
			body.velocity = transform.forward * (speed / 3.6f);
		}
	}
}
