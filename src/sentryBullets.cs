/*
 * Pushes a projectile along negative z when spawned; on its first collision it resets carscript's
 * speed, spawns an explosion, deactivates whatever it hit except the ground, road or player truck,
 * and destroys itself.
 */
using UnityEngine;

public class sentryBullets : MonoBehaviour 
{
	public GameObject explosion;
	void Start () 
	{
		GetComponent<Rigidbody>().AddForce(-Vector3.forward * Random.Range (5000,7000));
	
	}
	
	void OnCollisionEnter (Collision collision) 
	{	
	//reduce player truck speed to original
	carscript.carInitialSpeed = 50;
	
	// The explosion's up axis is aligned to the first contact's normal.
	ContactPoint contact = collision.contacts[0];
	Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
	
	Vector3 position = contact.point;
	Instantiate(explosion, position, rotation);
		if(collision.gameObject.name == "ground" || collision.gameObject.name == "road" || collision.gameObject.name == "playertruck")
		{
		}
		else
		{
			
			collision.gameObject.SetActive(false);
		}
		Kill();
	}
	
	void Kill()
	{
		//Turn off bullet particle effect
		ParticleEmitter particleEmitter = GetComponentInChildren<ParticleEmitter>();
		if ( particleEmitter ) {
			particleEmitter.emit = false;
		}
		
		//Switch camera
		if(gameObject.tag != "tagBullet")
		{
			GameObject.Find("Camera").GetComponent<Camera>().enabled=false;
			GameObject.Find("Main Camera").GetComponent<Camera>().enabled=true;
		}
		
	
	Destroy(gameObject);
	
	}
	
}
