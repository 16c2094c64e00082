using UnityEngine;

public class RocketLauncher : MonoBehaviour 
{
    public Rigidbody projectile;
    public float initialSpeed = 10.0f;
    public float reloadTime = 0.5f;
    public float ammoCount = 100f;
    
    private float lastShot = -10.0f;
 
    Transform trSpawnPoint;  
    // Use this for initialization
	void Start () 
    {
        trSpawnPoint = GameObject.Find("shoot_point").transform;
    }
	
    public void Fire()
    {
        // lastShot starts at -10, so the first shot is ready at once. After that, shots need
        // reloadTime seconds between them and ammo above zero.
        if (Time.time > reloadTime + lastShot && ammoCount > 0)
        {
            // ... create an instance of the projectile ...
                
            Rigidbody rocketInstance = Instantiate(projectile, new Vector3(trSpawnPoint.position.x, trSpawnPoint.position.y, trSpawnPoint.position.z + 0.1f), trSpawnPoint.rotation) as Rigidbody;
            rocketInstance.velocity = transform.TransformDirection(new Vector3(0, 0, initialSpeed));
            // ... play the firing sound ...
            trSpawnPoint.GetComponent<AudioSource>().Play();
            // ... and set rocket to ignore any collisions with the vehicle.
            Physics.IgnoreCollision(rocketInstance.GetComponent<Collider>(), transform.root.GetComponent<Collider>());
            // ... and reset the time.
            lastShot = Time.time;

            // Decrement ammo.
            ammoCount--;
        }
    }
}
