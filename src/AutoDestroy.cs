/*
 * Counts down time seconds from each enable. When the countdown ends, it either deactivates the
 * object for pool reuse, clearing its rotation, velocity and particle emission, or destroys it
 * outright.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{
	public float time;
	private float tempTime;
	public bool isFromPool = false;
	public  bool isExplosion = false;
	
	
		
	// Use this for initialization


	void OnEnable()
	{
		// Resetting the timer here restarts it every time a pooled object is enabled again.
		tempTime = time;
		if(isExplosion)
		{
			gameObject.GetComponentInChildren<ParticleEmitter>().emit = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		tempTime -= Time.deltaTime;
		if(tempTime < 0)
		{
			if(isFromPool)
			{
				gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
				if(gameObject.GetComponent<Rigidbody>())
				{
					gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				}
				if(isExplosion)
				{
				    gameObject.GetComponentInChildren<ParticleEmitter>().emit = false;
				}
			    gameObject.SetActive(false);
			}
				
			else
				Destroy(gameObject);
		}
	}
}
