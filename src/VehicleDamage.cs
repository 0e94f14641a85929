/*
 * Turns the vehicle's collisions into health loss, slider and hit-counter updates, sparks, crash
 * sound and mesh dents. Start runs its setup only when the scene state is INGAME. It finds scene
 * objects by name, chooses which meshes to deform, and caches the squared dent range and a per-car
 * damage factor. The INGAME branch of OnCollisionEnter relies on all of these. OnCollisionEnter
 * derives a signed strength, reports it to the game controller, refreshes the slider through
 * UpdateSlider and dents the meshes through OnMeshForce. OnCollisionStay emits sparks while the
 * vehicle slides, and OnCollisionExit hides the hit counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleDamage : MonoBehaviour {

	public float maxMoveDelta = 1f;
	public float maxCollisionStrength = 50f;
	/// <summary>
	/// Scales the vertical part of the relative velocity. With 0.1, a velocity of (10, 20, 0)
	/// becomes (10, 2, 0).
	/// </summary>
	public float YforceDamp = 0.1f;
	/// <summary>
	/// Slerp weight for the dent direction: 0 pushes vertices straight away from the impact point,
	/// and 1 pushes them horizontally toward the vehicle's pivot.
	/// </summary>
	public float impactDirManipulator = 0f;
	/// <summary>
	/// Radius of the dent around the impact point; it is compared in squared form.
	/// </summary>
	public float demolutionRange = 0.5f;
	public MeshFilter[] optionalMeshList;

	public AudioSource crashSound;
	GameObject crashEffect;
	Animator animImageDamage;

	MeshFilter[] meshfilters;
	float sqrDemRange;

	//VAR FOR HEALH SLIDER MANIPULATION

	Slider SliderPlayerDamage;

	GameControllerScript gamecontroller;

	/// <summary>
	/// Sums positive strengths for the lifetime of the component and is never reset here.
	/// </summary>
	float hitCounter;
	private float customDamageFactor = 1f;

	private Vector3 colPointToMe;
	private float colStrength;

	public void Start()
	{
		if (StateManager.sceneState == SceneState.INGAME) 
		{
			gamecontroller = GameObject.Find ("GAMECONTROLLER").GetComponent<GameControllerScript> ();

			//ha manual lista van definiálva, akkor azt használja, ha nincs akkor levadássza a gyerek Componentekből
			if (optionalMeshList.Length > 0) {
				meshfilters = optionalMeshList;
			} else {
				meshfilters = GetComponentsInChildren<MeshFilter> ();
			}

			sqrDemRange = demolutionRange * demolutionRange;
			SliderPlayerDamage = GameObject.Find ("SliderPlayerDamage_PC").GetComponent<Slider> ();

			crashSound.spatialBlend = 0f;

			customDamageFactor = CalculateCustomDamageFactor ();

			crashEffect = GameObject.Find ("SideCrashHitEffect");
			animImageDamage = GameObject.Find ("ImageDamage").GetComponent<Animator> ();
		}
	}

	float CalculateCustomDamageFactor()
	{
		float factorToCalc = 1f;
		// A missing key falls back to car 5, which halves damage (factor 0.5). Ids outside 1–6
		// keep the factor at 1.
		switch (PlayerPrefs.GetInt ("MainSceneActiveCar", 5)) 
		{
			case 1:
				factorToCalc = 0.625f;
				break;
			case 2:
				factorToCalc = 0.75f;
				break;
			case 3:
				factorToCalc = 0.875f;
				break;
			case 4:
				factorToCalc = 1f;
				break;
			case 5:
				factorToCalc = 0.5f;
				break;
			case 6:
				factorToCalc = 0.875f;
				break;
		}
		return factorToCalc;
	}

	public void OnCollisionStay( Collision collision )
	{
		// Sparks appear only while the absolute VehicleControl speed exceeds 1.
		if (Mathf.Abs (GetComponent<VehicleControl> ().speed) > 1f) {
			crashEffect.transform.position = collision.collider.ClosestPointOnBounds (transform.position);
			crashEffect.GetComponent<ParticleSystem> ().Emit (1);
		}
	}

	public void OnCollisionExit (Collision collision)
	{
		// Runs for every contact that ends, whatever the game state.
		Camera.main.GetComponent<VehicleCamera> ().TextHitCounter.transform.parent.GetComponent<Animator> ().SetBool ("ShowTheHITCounter", false);
	}

	public void OnCollisionEnter(Collision collision)
	{
		Vector3 v = collision.relativeVelocity;
		v.y *= YforceDamp;

		if (collision.contacts.Length > 0) 
		{
			colPointToMe = transform.position - collision.contacts [0].point;
			// Velocity magnitude times the cosine between the contact normal and the direction
			// from the contact to the pivot. For |v| = 20, the result is +20 when they align, −20
			// when they oppose and near 0 for a glancing hit.
			colStrength = v.magnitude * Vector3.Dot (collision.contacts [0].normal, colPointToMe.normalized);

			if (StateManager.sceneState == SceneState.INGAME) 
			{
				if (StateManager.gameState == GameState.PLAYING) {
					//Health csökkentése ütközés erősségével
					gamecontroller.UpdateHealthOfPlayerCar (transform.gameObject, Mathf.Abs (colStrength) * Mathf.Abs(customDamageFactor));
					// Damage is |strength| × |factor|; for example, 20 × 0.5 = 10. Full health is
					// taken as 1000.
					UpdateSlider (gamecontroller.GetHealthOfPlayerCar (transform.gameObject), 1000f);
					animImageDamage.SetTrigger ("ShowImageDamageADD");

					// Only positive strengths spark and add to the hit counter.
					if (colStrength > 0f) {
						crashEffect.transform.position = collision.collider.ClosestPointOnBounds (transform.position);
						crashEffect.GetComponent<ParticleSystem> ().Emit (1);
						//Hitpoint counter
						hitCounter += colStrength;

						Camera.main.GetComponent<VehicleCamera> ().TextHitCounter.transform.parent.GetComponent<Animator> ().SetBool ("ShowTheHITCounter", true);
						Camera.main.GetComponent<VehicleCamera> ().TextHitCounter.text = hitCounter.ToString ("F2");
					}
				} 

				// Plays and dents only when the contact is over 1 unit from the pivot and no crash
				// sound is running. A strength of 50 gives a volume of 0.5.
				if (colPointToMe.magnitude > 1f && !crashSound.isPlaying) {
					crashSound.Play ();
					crashSound.volume = colStrength / 100f;
					// Force is strength divided by maxCollisionStrength; for example, 25 / 50 =
					// 0.5. OnMeshForce clamps it, so strengths of 50 or more dent fully and
					// negative ones do not move vertices.
					OnMeshForce (collision.contacts [0].point, colStrength / maxCollisionStrength);

					crashEffect.transform.position = collision.collider.ClosestPointOnBounds (transform.position);
					crashEffect.GetComponent<ParticleSystem> ().Emit (1);
				}

			}
		}
	}

	void UpdateSlider (float remainHealth, float defaultFullHealth)
	{
		ColorBlock clr = SliderPlayerDamage.colors;
		// With full health 1000, 250 or below is red, up to 750 is yellow, and above 750 is green.
		if (remainHealth <= (defaultFullHealth * 0.25f)) {
			clr.disabledColor = Color.red;
		} 
		if (remainHealth > (defaultFullHealth * 0.25f) && remainHealth <= (defaultFullHealth * 0.75f)) {
			clr.disabledColor = Color.yellow;
		}
		if (remainHealth > (defaultFullHealth * 0.75f)) {
			clr.disabledColor = Color.green;
		}

		// Slider value is the remaining health fraction; for example, 600 / 1000 = 0.6.
		SliderPlayerDamage.value = 1f * (remainHealth / defaultFullHealth);
		SliderPlayerDamage.colors = clr;

		//MISSION FAILED ha a jatékos autója nem bír ki ennyit
		if (remainHealth <= 0f) {
			// Called on every hit that leaves health at or below zero, not just the first.
			GameObject.Find ("GAMECONTROLLER").GetComponent<GameControllerScript> ().OnMissionEnd ();
		}
	}

	public void OnMeshForce( Vector4 originPosAndForce )
	{
		// Unpacks the position from xyz and the force from w.
		OnMeshForce( (Vector3)originPosAndForce, originPosAndForce.w );
	}

	public void OnMeshForce( Vector3 originPos, float force )
	{
		force = Mathf.Clamp01( force );

		for( int m = 0; m < meshfilters.Length; m++ )
		{
			var vertices = meshfilters[m].mesh.vertices;
			for( int i = 0; i < vertices.Length; ++i )
			{
				// Scales by this object's localScale but rotates and offsets by each mesh filter's
				// own transform to approximate the vertex's world position.
				Vector3 vert = Vector3.Scale( vertices[i], transform.localScale );
				Vector3 vertWorld = meshfilters[m].transform.position + meshfilters[m].transform.rotation * vert;

				Vector3 vertToOrigin = vertWorld - originPos;

				Vector3 vectorToMe = transform.position - vertWorld;
				vectorToMe.y = 0f;

				if( vertToOrigin.sqrMagnitude < sqrDemRange )
				{
					// Falloff uses squared distances. With a range of 0.5 and a distance of 0.25,
					// closeness is 0.25, so the vertex moves 0.75 × force × maxMoveDelta.
					float closeness = Mathf.Clamp01 (vertToOrigin.sqrMagnitude / sqrDemRange);
					float maxMove = force * (1f-closeness) * maxMoveDelta;

					Vector3 finalVert = Vector3.Slerp( vertToOrigin, vectorToMe, impactDirManipulator).normalized * maxMove;


					// Rotates the world-space offset back by the inverse of this object's rotation
					// before adding it to the local vertex.
					vertices[i] += Quaternion.Inverse (transform.rotation) * finalVert;
				}
			}
			meshfilters[m].mesh.vertices = vertices;
			// Bounds are recomputed so they enclose the moved vertices.
			meshfilters[m].mesh.RecalculateBounds();
		}
	}
}
