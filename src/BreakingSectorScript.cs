/*
 * Acts as a braking trigger zone for AI cars. While an AI-tagged collider stays inside, fast cars
 * are marked inSector, which stops AICarEngineScript.Move from driving, and get front brake
 * torque, while slow cars are released. Leaving clears both. The collider's own GameObject must
 * carry AICarEngineScript.
 */
using UnityEngine;

public class BreakingSectorScript : MonoBehaviour {

	public float maxBreakTorque = 0;
	public float minCarSpeed = 0;
	
	void Start () {
	}

	void OnTriggerStay (Collider other)
	{
		if(other.CompareTag("AI"))
		{
			float speed = other.transform.gameObject.GetComponent<AICarEngineScript>().currentSpeed;
			// isBreaking is set either way, so the brake lights stay on for the whole stay, even
			// below minCarSpeed.
			if(speed >= minCarSpeed)
			{
				other.transform.gameObject.GetComponent<AICarEngineScript>().inSector = true;
				other.transform.gameObject.GetComponent<AICarEngineScript>().wheelFL.brakeTorque = maxBreakTorque;
				other.transform.gameObject.GetComponent<AICarEngineScript>().wheelFR.brakeTorque = maxBreakTorque;
			}
			else
			{
				other.transform.gameObject.GetComponent<AICarEngineScript>().inSector = false;
				other.transform.gameObject.GetComponent<AICarEngineScript>().wheelFL.brakeTorque = 0f;
				other.transform.gameObject.GetComponent<AICarEngineScript>().wheelFR.brakeTorque = 0f;
			}

			other.transform.gameObject.GetComponent<AICarEngineScript>().isBreaking = true;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if(other.CompareTag("AI"))
		{
			other.transform.gameObject.GetComponent<AICarEngineScript>().inSector = false;
			other.transform.gameObject.GetComponent<AICarEngineScript>().wheelFL.brakeTorque = 0f;
			other.transform.gameObject.GetComponent<AICarEngineScript>().wheelFR.brakeTorque = 0f;
			other.transform.gameObject.GetComponent<AICarEngineScript>().isBreaking = false;
		}
	}
}
