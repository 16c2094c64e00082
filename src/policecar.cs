/*
 * An enemy car that takes hits from player projectiles, detonates once its resistance runs out,
 * and resets itself for pool reuse. OnEnable restores resistance and the delay and records pose
 * and colour. OnTriggerEnter subtracts damage based on the projectile's name, while ramming by the
 * player costs a life and zeroes resistance at once. DetonateObject disables the collider, stops
 * the weapons, spawns a pooled explosion, and either detonates the children or frees and launches
 * the body. OnDisable undoes all of this through ResetObject.
 */
using UnityEngine;

public class policecar : MonoBehaviour
{
    /// <summary>
    /// Number of hits the car can take: a bullet removes 1, a grenade or rocket 3, a missile 5. For
    /// example, the default 3 survives two bullets but dies to a third bullet or to a single
    /// rocket.
    /// </summary>
    public int enemyResistance = 3;
    private int countResistance;
    Vector3 actualPosition;
    Quaternion actualRotation;
    Color effectColor;
    Color effectSpecColor;
    Color effectEmissionColor;
    Color actualColor;
    Color actualSpecColor;
    Color actualEmissionColor;
    public bool hasAdjascent;
    public GameObject explosion;
    public GameObject collisionExplosion;
    public float DetonationDelay = 0.2f;
    private float actualDetonationDelay;
    public GameObject obj3DArrow;
    public GameObject[] cameraShot;
    public bool ObjectDetonated;
    public float arrowAnim;
    public bool changeColorAfterCrash = true;
    public float forceVolume = 4000f;
    private GameObject enemyExp;
    private GameObject objCreateTrack;
    public GameObject[] weaponList;
    private Camera camGUI;
    private GameObjectPool smallExpPool;
    private int cameraNo;

    private void OnEnable()
    {
        countResistance = enemyResistance;
        // A crash sets the delay to zero, so each spawn takes the configured one back.
        DetonationDelay = actualDetonationDelay;
        actualRotation = gameObject.transform.rotation;
        actualPosition = gameObject.transform.position;
        ObjectDetonated = false;
        if (changeColorAfterCrash && transform.GetComponent<Renderer>())
        {
            actualColor = transform.GetComponent<Renderer>().material.GetColor("_Color");
        }
    }

    void OnDisable()
    {
        ResetObject();
    }

    void Awake()
    {
        objCreateTrack = GameObject.Find("scriptObject");
        // Captured in Awake, before any crash can change it, so every later spawn has the
        // inspector value to return to.
        actualDetonationDelay = DetonationDelay;
    }
    // Use this for initialization
    void Start()
    {
        camGUI = GameObject.Find("camGUI").GetComponent<Camera>();

        if (objCreateTrack.GetComponent<createtrack>())
        {
            smallExpPool = objCreateTrack.GetComponent<createtrack>().smallExpPool;
        }
    }

    void FixedUpdate()
    {
        // Keeps the spawned explosion following the moving car until ResetObject drops the
        // reference.
        if (enemyExp)
        {
            enemyExp.transform.position = transform.position;
        }
    }

    void FireBullet()
    {
        gameObject.SendMessage("Fire_Primary");
    }

    void OnTriggerEnter(Collider collision)
    {
        switch (collision.gameObject.name)
        {
            case "playerbullet":
                // Damage is subtracted only while resistance is still positive, so one hit can
                // push it below zero (3 - 5 = -2). The <= 0 check further down still catches that
                // case.
                if (countResistance > 0)
                {
                    countResistance--;
                }
                Debug.Log("countResistance: " + countResistance);
                break;
            case "playergrenade":
                if (countResistance > 0)
                {
                    countResistance -= 3;
                }
                break;
            case "playerrocket":
                if (countResistance > 0)
                {
                    countResistance -= 3;
                }
                break;
            case "playermissile":
                if (countResistance > 0)
                {
                    countResistance -= 5;
                }
                break;
            case "stormeffectcoll":
            case "playertruck":  //wall crash obstacle
                // During the storm's blinking phase a crash is ignored entirely, returning before
                // the detonation check.
                if (carscript.stromstatus == carscript.StromStatus.blinking)
                    return;

                if ((collision.gameObject.name == "playertruck") && !carscript.isTruckCrashed)
                {
                    carscript.isTruckCrashed = true;
                }

                // The life is taken through SendMessage on the colliding object. A collider named
                // stormeffectcoll passes the switch but costs a life only if it carries carscript.
                if (collision.gameObject.GetComponent<carscript>())
                {
                    collision.gameObject.SendMessage("DecreasePlayerLife", 1);
                }

                if (collisionExplosion)
                {
                    Instantiate(collisionExplosion, transform.position, transform.rotation);
                }
                // Ramming detonates at once: resistance drops to zero and the delay is removed.
                countResistance = 0;
                DetonationDelay = 0f;
                break;
        }

        // ObjectDetonated makes sure Invoke is scheduled only once per spawn, even if more hits
        // land during the delay.
        if ((countResistance <= 0) && !ObjectDetonated)
        {
            Invoke("DetonateObject", DetonationDelay);
            ObjectDetonated = true;
        }
    }
    void DetonateObject()
    {

        if (obj3DArrow)
        {
            obj3DArrow.SetActive(false);
        }
        gameObject.GetComponent<Collider>().enabled = false; //deactivate collider so that it does not crash with player

        // Stops every listed weapon so the wrecked car no longer fires.
        for (int i = 0; i < weaponList.Length; i++)
        {
            weaponList[i].GetComponent<MachineGun>().StopFiring();
        }

        // The explosion field only acts as a switch here; the effect itself comes from the shared
        // small explosion pool, placed 2 units above the car.
        if (explosion)
        {
            enemyExp = smallExpPool.SpawnRandom(new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z), transform.rotation);
        }

        if (gameObject.GetComponent<AudioSource>())
        {
            gameObject.GetComponent<AudioSource>().Play();
        }

        if (hasAdjascent)
        {
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                if (gameObject.transform.GetChild(i).GetComponent<AdjascentObject>())
                {
                    gameObject.transform.GetChild(i).SendMessage("DetonateChild", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            // Without adjacent children, the car itself is darkened, its constraints lifted and
            // its animation stopped, then pushed up by forceVolume and spun by RotateObject.
            // ResetObject undoes each of these steps.
            if (changeColorAfterCrash && transform.GetComponent<Renderer>())
            {
                effectColor = new Color(0.22f, 0.22f, 0.22f);
                transform.GetComponent<Renderer>().material.SetColor("_Color", effectColor);
            }
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

            if (gameObject.GetComponent<Animation>())
            {
                gameObject.GetComponent<Animation>().enabled = false;
            }
            gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * forceVolume);
            transform.GetComponent<RotateObject>().enabled = true;
        }
    }

    void ChangeCameraShot()
    {
        // Random.Range(0, 2) returns 0 or 1, so when shots are set, half the time one random
        // cameraShot camera is enabled for 1.2 s. StopCameraShot then turns them all off.
        int randomIndex = UnityEngine.Random.Range(0, 2);
        if (randomIndex == 0 && cameraShot.Length > 0)
        {
            cameraNo = UnityEngine.Random.Range(0, cameraShot.Length);
            cameraShot[cameraNo].GetComponent<Camera>().enabled = true;
            Invoke("StopCameraShot", 1.2f);
        }
    }

    void StopCameraShot()
    {
        if (cameraShot.Length > 0)
        {
            for (int i = 0; i < cameraShot.Length; i++)
            {
                cameraShot[i].GetComponent<Camera>().enabled = false;
            }
        }
    }

    void ResetObject()
    {
        // The spawned explosion goes back to its pool on its own, so the car lets go of it.
        enemyExp = null;
        // Restores what DetonateObject changed: the collider and position, and for cars without
        // adjacent children the physics, rotation and animation. The colour is put back from the
        // value OnEnable recorded.
        gameObject.GetComponent<Collider>().enabled = true;
        gameObject.transform.position = actualPosition;
        if (!hasAdjascent)
        {
            if (gameObject.GetComponent<Animation>())
            {
                gameObject.GetComponent<Animation>().enabled = true;
            }
            gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            gameObject.transform.rotation = actualRotation;
            gameObject.GetComponent<RotateObject>().enabled = false;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        if (changeColorAfterCrash && transform.GetComponent<Renderer>())
        {
            transform.GetComponent<Renderer>().material.SetColor("_Color", actualColor);
        }
    }
}
