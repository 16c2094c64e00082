/*
 * Handles a projectile hit by spawning an explosion at the contact point, setting the car's
 * initial speed, stopping the trail emitter, switching cameras for projectiles not tagged
 * "tagBullet", and destroying itself.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Rocket : MonoBehaviour 
{
	public GameObject explosion;
	void OnCollisionEnter( Collision collision )
	{
        // Any collision at all sets this shared static to 50.
        carscript.carInitialSpeed = 50;
          ContactPoint contact = collision.contacts[0];
          // The explosion uses the first contact's x and z, with the height fixed at 0.7.
          Instantiate(explosion, new Vector3(contact.point.x, 0.7f, contact.point.z), Quaternion.identity);
		
		// And get rid of the rocket.
		Kill();
	}
	
	void Kill()
	{
		// Stop the particle emission.
		ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();
		if( emitter )
        {
			emitter.emit = false;
		}

        if(gameObject.tag != "tagBullet")
        {
            // Both cameras are found by name every time, so objects named "Camera" and "Main
            // Camera" must exist.
            GameObject.Find("Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
        }

        Destroy( gameObject );
    
	}

}
