/*
 * Drives an AI car with wheel colliders. While the game is PLAYING, each physics step steers
 * toward the next path node, applies drive or brake torque, spins and places the wheel meshes, and
 * switches the brake lights. It then reads raycast sensors that can override the steering, and
 * teleports a car that has stalled. Sensors runs after GetSteer within one step, so the avoidance
 * angle and flag count it leaves decide whether GetSteer is skipped on the next step.
 * BreakingSectorScript sets inSector, isBreaking and front brake torque from outside. GetPath must
 * fill nodes before the first step.
 */
using UnityEngine;
using System.Collections.Generic;

public class AICarEngineScript : MonoBehaviour {

	public Transform pathT;
	public GameObject path;
	/// <summary>
	/// Path waypoints in hierarchy order, without the path root. GetSteer and Respawn index into
	/// it, so it must hold at least one entry.
	/// </summary>
	private List<Transform> nodes;
	private int currentNode = 0;

	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelBL;
	public WheelCollider wheelBR;
	[SerializeField]
	public float maxTorque = 0;	

	public Vector3 centerOfMass;
	public Transform FL;
	public Transform FR;
	public Transform BL;
	public Transform BR;

	public float currentSpeed;
	[SerializeField]
	public float topSpeed = 0;
	public float maxSteer = 45f;
	/// <summary>
	/// Distance in world units at which the current node counts as reached and the next one becomes
	/// the target.
	/// </summary>
	private float distFromPath = 10f;
	/// <summary>
	/// Used as brake torque, not a speed: the front wheels get it when the center sensor hits, and
	/// the rear wheels get it when the car is over topSpeed.
	/// </summary>
	private float decelarationSpeed = 10f;
	public GameObject breakingLightL;
	public GameObject breakingLightR;
	public bool isBreaking = false;
	public bool inSector = false;

	public float sensorLength = 5f;
	public float frontSensorStartPoint = 2.5f;
	public float frontSensorSideDist = 2.5f;
	public float frontSensorsAngle = 30f;
	public float sidewaySensorLength = 5f;

	/// <summary>
	/// Number of sensor rays that hit on the last Sensors call; a nonzero value means avoidance
	/// steering controls the front wheels.
	/// </summary>
	private int flag = 0;
	public float avoidSpeed = 12f;
	public float waitToReverse = 2f;
	public float reverFor = 1.5f;
	public bool reversing = false;
	/// <summary>
	/// One timer serves both the wait before reversing and the reversing itself; it is reset at
	/// each switch between the two.
	/// </summary>
	public float reverCounter = 0;
	public float respawnWait = 5f;
	public float respawnCounter = 0f;

	void Start () {
		GetComponent<Rigidbody>().centerOfMass = centerOfMass;

		GetPath();
	}

	public void GetPath()
	{
		nodes = new List<Transform>();

		// GetComponentsInChildren also returns pathT itself and all deeper descendants, hence the
		// root check below.
		Transform[] pathNodes = pathT.GetComponentsInChildren<Transform>();

		for(int i = 0; i < pathNodes.Length; i++)
		{
			if(pathNodes[i] != pathT.transform)
			{
				nodes.Add (pathNodes[i]);
			}
		}
	}

	public void GetPath(int activePlatform, int nextPlatform)
	{
		// Finds the path by a hierarchy path built from the platform number, e.g. 3 gives "3/AI
		// Zone/Path (0)".
		path = GameObject.Find (activePlatform+"/AI Zone/" + "Path (0)");
		nodes = new List<Transform>();

		Transform[] pathNodes = path.GetComponentsInChildren<Transform>();

		for(int i = 0; i < pathNodes.Length; i++)
		{
			if(pathNodes[i] != path.transform)
			{
				nodes.Add (pathNodes[i]);
			}
		}
	}

	private void GetSteer()
	{
		Vector3 relativeVector = transform.InverseTransformPoint (nodes[currentNode].position);

		// x over distance is the sideways share of the target; e.g. local (5, 0, 5) gives 5 / 7.07
		// ≈ 0.71, times 45 ≈ 31.8 degrees, and a target dead ahead gives 0.
		float newSteer = (relativeVector.x / relativeVector.magnitude) * maxSteer;

		wheelFL.steerAngle = newSteer;
		wheelFR.steerAngle = newSteer;

		// Once the car is within distFromPath it targets the next node, wrapping to the first so
		// the path loops.
		if(relativeVector.magnitude <= distFromPath)
		{
			currentNode++;

			if(currentNode >= nodes.Count)
			{
				currentNode = 0;
			}
		}
	}

	private void Sensors()
	{
		// Reset on each call. Every ray that hits a non-Road object adds one, while the center ray
		// counts any hit.
		flag = 0;
		float avoidSensitivity = 0;
		Vector3 sensorStartPos = transform.position;
		RaycastHit hit;
		// Forward turned by plus and minus frontSensorsAngle about the car's up axis; these are
		// cast only when the straight offset rays miss.
		Vector3 leftAngle = Quaternion.AngleAxis( frontSensorsAngle, transform.up ) * transform.forward;
		Vector3 rightAngle = Quaternion.AngleAxis( -frontSensorsAngle, transform.up ) * transform.forward;

		//Front Center Sensor
		sensorStartPos = transform.position;
		sensorStartPos += transform.forward * frontSensorStartPoint;
		// A center hit, whatever its tag, brakes the front wheels and raises flag but adds no
		// steering.
		if(Physics.Raycast (sensorStartPos, transform.forward, out hit, sensorLength))
		{
			flag++;	
			wheelFL.brakeTorque = decelarationSpeed;
			wheelFR.brakeTorque = decelarationSpeed;
			Debug.DrawLine(sensorStartPos, hit.point, Color.white);
		}
		else 
		{
			wheelFL.brakeTorque = 0f;
			wheelFR.brakeTorque = 0f;
		}

		//Left Sensor
		sensorStartPos += transform.right * frontSensorSideDist;
		// This start point builds on the center one, so it sits frontSensorStartPoint ahead and
		// frontSensorSideDist along +transform.right; its hits subtract 0.9, steering toward
		// -transform.right.
		if(Physics.Raycast (sensorStartPos, transform.forward, out hit, sensorLength))
		{
			if(!hit.transform.CompareTag("Road"))
			{
				flag++;	
				avoidSensitivity -= 0.9f;
				Debug.DrawLine(sensorStartPos, hit.point, Color.white);
			}
		}
		else if(Physics.Raycast(sensorStartPos, leftAngle, out hit, sensorLength))
		{
			if(!hit.transform.CompareTag("Road"))
			{
				flag++;
				avoidSensitivity -= 0.9f;
				Debug.DrawLine(sensorStartPos, hit.point, Color.white);
			}
		}

		//Right Sensor
		sensorStartPos = transform.position;
		sensorStartPos += transform.forward * frontSensorStartPoint;
		sensorStartPos -= transform.right * frontSensorSideDist;
		// Mirror of the previous pair on the -transform.right side; hits here add 0.9.
		if(Physics.Raycast (sensorStartPos, transform.forward, out hit, sensorLength))
		{
			if(!hit.transform.CompareTag("Road"))
			{
				flag++;
				avoidSensitivity += 0.9f;
				Debug.DrawLine(sensorStartPos, hit.point, Color.white);
			}
		}
		else if(Physics.Raycast(sensorStartPos, rightAngle, out hit, sensorLength))
		{
			if(!hit.transform.CompareTag("Road"))
			{
				flag++;
				avoidSensitivity += 0.9f;
				Debug.DrawLine(sensorStartPos, hit.point, Color.white);
			}
		}

		//Right Side Sensor
		if(Physics.Raycast (transform.position, transform.right, out hit, sidewaySensorLength))
		{
			// Side rays start at the car's center. An obstacle on +right pushes the steering
			// negative, and one on -right (next block) pushes it positive.
			if(!hit.transform.CompareTag("Road"))
			{
				flag++;
				avoidSensitivity -= 0.9f;
				Debug.DrawLine(transform.position, hit.point, Color.white);
			}
		}

		//Left Side Sensor
		if (Physics.Raycast (transform.position, -transform.right, out hit, sidewaySensorLength)) 
		{
			if (!hit.transform.CompareTag ("Road")) {
				flag++;
				avoidSensitivity += 0.9f;
				Debug.DrawLine (transform.position, hit.point, Color.white);
			}
		}

		//Hiting the wall
		sensorStartPos = transform.position;
		sensorStartPos += transform.forward * frontSensorStartPoint;
		// Runs when no side reading is left, including when opposite readings cancel, e.g. -0.9 +
		// 0.9 = 0; the sign of the hit normal's world x then picks a full ±1 turn.
		if (avoidSensitivity == 0)
		{
			if(Physics.Raycast (sensorStartPos, transform.forward, out hit, sensorLength))
			{
				if(!hit.transform.CompareTag("Road"))
				{
					if(hit.normal.x < 0)
					{
						avoidSensitivity = 1f;
					}
					else
					{
						avoidSensitivity = -1f;
					}
					Debug.DrawLine(sensorStartPos, hit.point, Color.red);
				}
			}
		}

		//Reversing
		if(GetComponent<Rigidbody>().velocity.magnitude < 2f && !reversing)
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so this counts physics time
			// spent below 2 units per second. After waitToReverse seconds the car reverses for
			// reverFor seconds.
			reverCounter += Time.deltaTime;
			if(reverCounter >= waitToReverse)
			{
				reverCounter = 0f;
				reversing = true;
			}
		}
		else if(!reversing)
		{
			reverCounter = 0f;
		}

		if(reversing)
		{
			// Steering is mirrored while backing up, so a -0.9 reading becomes 0.9.
			avoidSensitivity *= -1;
			reverCounter += Time.deltaTime;
			if(reverCounter >= reverFor)
			{
				reverCounter = 0f;
				reversing = false;
			}
		}

		// With no hits, the angle GetSteer set earlier in this step stays; otherwise, e.g.,
		// avoidSpeed 12 times -0.9 gives -10.8 degrees.
		if(flag != 0)
		{
			AvoidSteer(avoidSensitivity);
		}
	}

	private void BreakingEffect()
	{
		if(isBreaking)
		{
			breakingLightR.GetComponent<Light>().enabled = true;
			breakingLightL.GetComponent<Light>().enabled = true;
		}
		else
		{
			breakingLightR.GetComponent<Light>().enabled = false;
			breakingLightL.GetComponent<Light>().enabled = false;
		}
	}

	private void AvoidSteer(float sensitivity)
	{
		wheelFL.steerAngle = avoidSpeed * sensitivity;
		wheelFR.steerAngle = avoidSpeed * sensitivity;
	}

	void FixedUpdate () {
		if(StateManager.gameState == GameState.PLAYING)
		{
			//Steering
			if(flag == 0)
			{
				// flag still holds the previous step's sensor count here, because Sensors runs
				// later in this method and resets it.
				GetSteer ();
			}

			Move();
			WheelAnimations();
			BreakingEffect();
			Sensors();
			Respawn();
		}
	}

	private void Move()
	{
		// E.g. rpm 100 gives 6.285714 × 100 × 60 / 1000 ≈ 37.7, rounded to 38; rpm turns negative
		// when the rear wheel spins backward.
		currentSpeed = ((6.285714f * wheelBL.rpm) * 60f) / 1000f; 
		currentSpeed = Mathf.Round(currentSpeed);

		// Under topSpeed, the rear wheels drive forward, or all four wheels push backward at five
		// times maxTorque while reversing. Brakes are cleared here, and Sensors, running later
		// this step, may reapply the front ones. While inSector neither branch runs, so the
		// torques stay as the sector left them.
		if(currentSpeed <= topSpeed && !inSector)
		{
			if(!reversing)
			{
				wheelFL.motorTorque = 0f;
				wheelFR.motorTorque = 0f;
				wheelBL.motorTorque = maxTorque;
				wheelBR.motorTorque = maxTorque;
			}
			else
			{
				wheelFL.motorTorque = -maxTorque * 5f;
				wheelFR.motorTorque = -maxTorque * 5f;
				wheelBL.motorTorque = -maxTorque * 5f;
				wheelBR.motorTorque = -maxTorque * 5f;
			}

			wheelFL.brakeTorque = 0f;
			wheelFR.brakeTorque = 0f;
			wheelBR.brakeTorque = 0f;
			wheelBL.brakeTorque = 0f;
		}
		else if(!inSector)
		{
			// Over topSpeed the rear drive is cut and the rear brakes applied; front torque is
			// left as it was.
			wheelBL.motorTorque = 0f;
			wheelBR.motorTorque = 0f;
			wheelBL.brakeTorque = decelarationSpeed;
			wheelBR.brakeTorque = decelarationSpeed;
		}
	}

	private void WheelAnimations()
	{
		// rpm / 60 * 360 is degrees per second; e.g. 120 rpm over a 0.02 s step turns the mesh
		// 14.4 degrees.
		FL.Rotate(wheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		FR.Rotate(wheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		BL.Rotate(wheelBL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		BR.Rotate(wheelBR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		FL.localEulerAngles = new Vector3(FL.localEulerAngles.x, wheelFL.steerAngle - FL.localEulerAngles.z,FL.localEulerAngles.z);
		// Both front meshes take wheelFL's angle; this class always gives the two front colliders
		// the same angle.
		FR.localEulerAngles = new Vector3(FR.localEulerAngles.x, wheelFL.steerAngle - FR.localEulerAngles.z,FR.localEulerAngles.z);
		FL.position = WheelPosition(wheelFL);
		FR.position = WheelPosition(wheelFR);
		BL.position = WheelPosition(wheelBL);
		BR.position = WheelPosition(wheelBR);
	}

	private void Respawn()
	{
		// Uses the same rigidbody speed threshold of 2 as the reverse timer, but this counter is
		// only reset on a respawn, so slow time from separate stops adds up.
		if(GetComponent<Rigidbody>().velocity.magnitude < 2f)
		{
			respawnCounter += Time.deltaTime;
			if(respawnCounter >= respawnWait)
			{
				// Random.Range with ints excludes the upper bound, so any node can be picked; the
				// car is placed at that node facing yaw 90.
				transform.position = nodes[Random.Range(0, nodes.Count)].position;
				respawnCounter = 0f;
				transform.localEulerAngles = new Vector3(0f, 90f, 0f);
				reversing = false;
			}
		}
	}

	private Vector3 WheelPosition(WheelCollider myWheelCollider)
	{
		Vector3 position;
		RaycastHit hit;
		// Casts down from the collider's pivot as far as a fully extended wheel reaches.
		if(Physics.Raycast(myWheelCollider.transform.position, -myWheelCollider.transform.up, out hit, myWheelCollider.radius + myWheelCollider.suspensionDistance))
		{
			// On the ground the mesh center sits one radius above the contact point; in the air it
			// hangs at full suspension travel.
			position = hit.point + myWheelCollider.transform.up * myWheelCollider.radius;
		}
		else
		{
			position = myWheelCollider.transform.position - myWheelCollider.transform.up * myWheelCollider.suspensionDistance;
		}
		return position;
	} 
}
