/*
 * Makes a placed object blow up when something named "rocket" enters its trigger, and restores it
 * for reuse when it is disabled. OnEnable records its pose. The trigger then shows the explosion
 * child, plays the blast, tells children carrying AdjascentObject to detonate, and enables
 * AutoDestroy on both itself and the rocket. OnDisable restores the position and collider and, for
 * objects without adjacent children, also restores the rotation and animation and freezes the
 * Rigidbody.
 */
using UnityEngine;

public class detonatetank : MonoBehaviour
{
    public GameObject explosion;
    public bool hasAdjascent;
    Vector3 actualPosition;
    Quaternion actualRotation;
    bool ObjectDetonated;
    public AudioSource auBlast;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        actualRotation = gameObject.transform.rotation;
        actualPosition = gameObject.transform.position;
        ObjectDetonated = false;
    }

    void OnDisable()
    {
        ResetObject();
    }
    void OnTriggerEnter(Collider collision)
    {
        // Matching is by object name, so only a collider named exactly "rocket" sets this off.
        if (collision.gameObject.name == "rocket")
        {
            if (explosion)
            {
                explosion.SetActive(true);
                auBlast.Play();
                explosion.GetComponent<AutoDestroy>().enabled = true;
            }

            if (hasAdjascent)
            {
                for (int i = 0; i < gameObject.transform.childCount; i++)
                {
                    if (gameObject.transform.GetChild(i).GetComponent<AdjascentObject>())
                    {
                        // Sent without DontRequireReceiver, so a marked child without a
                        // DetonateChild method makes Unity log an error.
                        gameObject.transform.GetChild(i).SendMessage("DetonateChild");
                    }
                }
            }
            gameObject.GetComponent<AutoDestroy>().enabled = true;
            collision.gameObject.GetComponent<AutoDestroy>().enabled = true;
        }
    }

    void ResetObject()
    {
        gameObject.GetComponent<Collider>().enabled = true;
        gameObject.transform.position = actualPosition;
        gameObject.GetComponent<AutoDestroy>().enabled = false;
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
    }
}
