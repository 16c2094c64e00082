using UnityEngine;

public class SentryGun : MonoBehaviour 
{

	public Transform target; 
	public float  attackRange = 100; 
	public float shootAngleDistance = 10;

	void Start () {

		//Look for the player if it can not be found .
		if (target == null && GameObject.FindWithTag("Player")) { 
			target = GameObject.FindWithTag("Player").transform; 
		} 
	} 

	void Update () { 

		if (target == null){ 
			return; 
		} 
		//Get the position of the target and turn towards it . 
		Vector3 targetPosition = target.position; 
		Quaternion turretRotation = Quaternion.LookRotation(targetPosition - transform.position, Vector3.up); 
        // Each frame the turret turns a deltaTime × 2 share of the way toward the target.
        transform.rotation = Quaternion.Slerp(transform.rotation, turretRotation , Time.deltaTime * 2); 
        
		//If the angle between the gun's forward direction and the target is less than
		//shootAngleDistance, send a message to fire on the player.
		Vector3 fwd = transform.TransformDirection(Vector3.forward);		
		Vector3 targetDir = target.position - transform.position;		
		// Sends Fire to this object every frame the target is within the angle and attackRange. The
		// firing rate is left to the receiver.
		if (Vector3.Angle(fwd, targetDir) <  shootAngleDistance && targetDir.magnitude <= attackRange)
		{
			SendMessage("Fire"); 
		} 
	} 

	/// <summary>
	/// True only when the target is within attackRange and is the first thing the line from here
	/// hits.
	/// </summary>
	bool CanSeeTarget () { 
		if(Vector3.Distance(transform.position, target.position) > attackRange) 
			return false; 
		Debug.DrawLine (transform.position, target.position); 
		RaycastHit hit;
		if (Physics.Linecast (transform.position, target.position, out hit)) { 
			return (hit.transform == target); 
		} 
		return false; 
	} 
}
