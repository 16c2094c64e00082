/*
 * Removes an object after a delay or at once, returning it to its pool if one is set, and
 * deactivates it once it is 56 or more units past the main camera on z.
 */
using UnityEngine;

/// <summary>
/// AutoDestruct the object.
/// </summary>
public class AutoDestruct : MonoBehaviour
{
	
	public bool detachChildren = false;
	public GameObjectPool pool;
	public float timeOut = 1.0f;
	
	public void DestroyTimed(float delay)
	{
		GetComponent<Renderer>().enabled = false;
		Invoke("DestroyNow", delay);
	}
	
	
	
	public void DestroyNow()
	{
		if(detachChildren)
		{
			transform.DetachChildren();
		}
		
		// Drops any other pending DestroyNow call.
		CancelInvoke();
		
		if(pool != null)
		{
			pool.Destroy(gameObject);
		}
		else
		{
			DestroyObject(gameObject);
		}
	}
	
	void Update()
	{
		if(transform.position.z >= Camera.main.transform.position.z + 56)
		{
			gameObject.SetActive(false);
		}
	}
}
