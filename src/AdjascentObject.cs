/*
 * Lets a scene object be knocked away and later put back. OnEnable stores its pose, and
 * DetonateChild frees its rigidbody and throws it with a random force. OnDisable then restores the
 * stored pose and freezes the object again, so each activation starts it in its original place.
 */
using UnityEngine;

public class AdjascentObject : MonoBehaviour
{
	
	private Color effectColor;
	private Color effectSpecColor;
	private Color effectEmissionColor;
	private Color actualColor;
	private Color actualSpecColor;
	private Color actualEmissionColor;
	public GameObject explosion;

	public float ForceVolume = 1000.0f;
	public Vector3 ForceDirection;

	private Vector3 actualPosition;
	private Quaternion actualRotation;

	private GameObjectPool smallExpPool;
	private GameObject objCreateTrack;
	// Use this for initialization
	void Awake()
	{
		objCreateTrack = GameObject.Find("scriptObject");
	}

	void Start () 
	{
		// smallExpPool is only set when scriptObject has a createtrack component, and Awake must
		// already have found that object.
		if(objCreateTrack.GetComponent<createtrack>())
		   smallExpPool = objCreateTrack.GetComponent<createtrack>().smallExpPool;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnEnable()
	{
		actualPosition = gameObject.transform.position;
		actualRotation = gameObject.transform.rotation;
	}
	void OnDisable()
	{
		ResetObject();
	}
	void DetonateChild()
	{
		// explosion only acts as a switch here; the effect itself is spawned from the pool.
		if(explosion)
		{
			smallExpPool.SpawnRandom(transform.position, transform.rotation);
		}
		effectColor = new Color(0.22f, 0.22f, 0.22f);
		gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		if(gameObject.GetComponent<Animation>())
			gameObject.GetComponent<Animation>().enabled = false;
		// Integer Random.Range excludes its maximum, so x falls in -10..10, y in 5..9 and the
		// volume in 300..699; for example, (3,7,0) times 500 pushes with (1500,3500,0).
		ForceDirection = new Vector3(Random.Range(-10, 11), Random.Range(5, 10), 0);
		ForceVolume = Random.Range(300, 700);
		gameObject.GetComponent<Rigidbody>().AddForce(ForceDirection * ForceVolume);
		gameObject.transform.GetComponent<RotateObject>().enabled = true;
		if(gameObject.GetComponent<AudioSource>())
			gameObject.GetComponent<AudioSource>().Play();
	}
	
	void ResetObject()
	{
		if(gameObject.GetComponent<Animation>())
			gameObject.GetComponent<Animation>().enabled = true;
		gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		gameObject.transform.position = actualPosition;
		gameObject.transform.rotation = actualRotation;
		gameObject.GetComponent<RotateObject>().enabled = false;
		gameObject.GetComponent<Collider>().enabled = true;
		gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		
	}
}
