using UnityEngine;

public class PropCarsMovementScript : MonoBehaviour {
	
   

      public Transform[] carWheels;
      [SerializeField]
      public float maxSpeed;
      private Vector3 velocity;
	  public Transform[] nodes;

	/// <summary>
	/// Starts at 1 because the first leg runs from nodes[0] to nodes[1]; each later leg runs from
	/// where the car reached the node before. Requires at least two nodes.
	/// </summary>
	private int targetNode = 1;
	private float carDist;
	private float reachDist = 3f;
	private Rigidbody carBody;
    private Vector3 startupPosition;
    private Quaternion startupRotation;

	void Start () {
        startupPosition = transform.position;
        startupRotation = transform.rotation;
		carBody = transform.GetComponent<Rigidbody>();
		carBody.velocity = (nodes [targetNode].transform.position - nodes [targetNode - 1].transform.position).normalized * maxSpeed;
		carDist = Vector3.Distance(nodes[targetNode].position ,transform.position);

	}
	
	void FixedUpdate () {
        foreach (Transform wheel in carWheels)
        {
            // Spins each wheel by maxSpeed degrees per physics step regardless of actual speed.
            wheel.Rotate(new Vector3(-maxSpeed, 0, 0));
        }

		if (carDist <= reachDist)
		{
			targetNode++;

			if (targetNode >= nodes.Length) {
				// Wraps to 1, so the car heads from the last node straight to node 1 and never drives
				// a leg back to node 0.
				targetNode = 1;
			}
            //random speed
            float speed = UnityEngine.Random.Range(2f, maxSpeed);
            carBody.velocity = (nodes[targetNode].transform.position - transform.position).normalized * speed;
            // Looks at the point mirrored behind the car, so the model faces away from the target;
            // this suits models whose forward axis points backward.
            transform.LookAt(2*this.transform.position-nodes[targetNode].transform.position);
		}
		carDist = Vector3.Distance(nodes[targetNode].position ,transform.position);


	}
	public void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.CompareTag("Player"))
        {
            // Teleports back to the start 5 seconds after a player hit. Repeated hits queue more
            // resets; the reset cancels the remaining ones.
            this.Invoke("ResetPropCar", 5);
            
        }
	}
    private void ResetPropCar()
    {
        this.transform.rotation = startupRotation;
        this.transform.position = startupPosition;
        // Restarts on the first leg at fixed speed 3.
        targetNode = 1;
        carBody.velocity = (nodes[1].transform.position - nodes[0].transform.position).normalized * 3;
        this.CancelInvoke("ResetPropCar");

}
}
