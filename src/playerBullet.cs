/*
 * Handles a projectile hitting something. On collision with anything whose root is not tagged
 * tagObstacles, it spawns a pooled small explosion at the first contact point. Kill then stops the
 * particles, zeroes rotation and velocity, turns off the camAni camera, sets time scale back to 1
 * and destroys the object. The scene objects are found in Awake, and the explosion pool is taken
 * from the createtrack component on scriptObject in Start.
 */
using UnityEngine;

public class playerBullet : MonoBehaviour
{

    //bullet types
    public enum bulletType
    {
        player_bullet,
        player_grenade,
        player_rocket,
        player_missile,
        enemy_bullet,
        enemy_grenade,
        enemy_rocket,
        enemy_missile
    }
    public GameObject explosion;
    private Camera camRocket;
    public bulletType bullettype;
    private GameObjectPool smallExpPool;
    private GameObject objCreateTrack;
    private Camera camAni;

    //slow motion
    private float slowMoTimer;
    private bool isSlowMoRunning;
    private float slowMoEndTimer = 1f;
    private ObjectLookAt objLookAtCamera;

    void Awake()
    {
        objCreateTrack = GameObject.Find("scriptObject");
        camAni = GameObject.Find("camAni").GetComponent<Camera>();
        isSlowMoRunning = false;
    }

    // Use this for initialization
    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    void Start()
    {
        if (objCreateTrack.GetComponent<createtrack>())
        {
            smallExpPool = objCreateTrack.GetComponent<createtrack>().smallExpPool;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void stopCam()
    {
        camAni.enabled = false;
        // Puts Time.timeScale back to normal speed in case it had been lowered.
        Time.timeScale = 1f;
        gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0f, -50f, -1500f);
    }

    void OnCollisionEnter(Collision collision)
    {
        // The test reads the tag on the collider's root object, not the collider itself, so hits
        // on any part of an obstacle hierarchy are ignored.
        if (collision.gameObject.transform.root.tag != "tagObstacles")
        {
            Vector3 pt_col = collision.contacts[0].point;
            smallExpPool.SpawnRandom(pt_col, Quaternion.identity);
            Kill();
        }
    }
    void Kill()
    {
        ParticleEmitter emit = GetComponentInChildren<ParticleEmitter>();
        if (emit)
        {
            emit.emit = false;
        }
        gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);

        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        stopCam();
        Destroy(gameObject);
    }
}
