using UnityEngine;

public class startachopper : MonoBehaviour 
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
			// No chopper starts while the storm runs; only playertruck triggers this.
			if(carscript.stromstatus == carscript.StromStatus.running)
				return;
				
			if(msgObject){
				msgObject.SendMessage("StartChopper");
			}
		
		}
	
	
	}

}
