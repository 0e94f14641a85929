using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race camera: follows the player car from behind and above, and holds the HUD counters that
/// VehicleDamage writes and the results read.
/// </summary>
public class VehicleCamera : MonoBehaviour {

	public Transform target;
	public float distance = 8f;
	public float height = 3f;

	public Text TextHitCounter;
	public Text TextJumpCounter;
	public Text TextDriftCounter;

	void LateUpdate () {
		if (target == null) {
			return;
		}
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt (target.position);
	}
}
