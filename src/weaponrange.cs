using UnityEngine;

public class weaponrange : MonoBehaviour 
{
	public GameObject msgObject;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.name == "playertruck")
		{
			// Firing is skipped once the policecar under this root has detonated.
			if(gameObject.transform.root.GetComponentInChildren<policecar>().ObjectDetonated)
				return;
			
			if(msgObject){
				msgObject.GetComponent<MachineGun>().StartFiring();
			}
		
		}
	
	
	}
}
