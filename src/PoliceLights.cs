using UnityEngine;

/// <summary>
/// The police car's roof lights: while activeLight is on, the Lights among its children flash in
/// turn, each for flashTime seconds; off, they are dark.
/// </summary>
public class PoliceLights : MonoBehaviour {

	public bool activeLight = false;
	public float flashTime = 0.25f;

	void Update () {
		Light[] lights = GetComponentsInChildren<Light> ();
		int lit = -1;
		if (activeLight && lights.Length > 0) {
			lit = (int)(Time.time / flashTime) % lights.Length;
		}
		for (int i = 0; i < lights.Length; i++) {
			lights [i].enabled = (i == lit);
		}
	}
}
