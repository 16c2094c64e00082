/*
 * Removes objects once their z reaches the camera's z plus 56, which is behind the truck. Pooled
 * objects stop their child MachineGuns, give back an obstacle slot if tagged tagObstacles, and are
 * deactivated; all other objects are destroyed. On disable, pooled objects return to the position
 * they had when enabled.
 */
using UnityEngine;

public class resetobjects : MonoBehaviour
{
    public GameObjectPool pool;
    public bool isFromPool;
    Vector3 actualPosition;

    void OnEnable()
    {
        actualPosition = gameObject.transform.position;
    }

    void OnDisable()
    {
        if (isFromPool)
        {
            gameObject.transform.position = actualPosition;
        }
    }
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // Nothing is removed during the opening scenario.
        if (carscript.isStartingScenario == true)
        {
            return;
        }
        if (transform.position.z >= Camera.main.transform.position.z + 56f)
        {
            if (isFromPool)
            {
                if (gameObject.GetComponentInChildren<MachineGun>())
                {
                    foreach (MachineGun machgunobj in gameObject.GetComponentsInChildren<MachineGun>()) machgunobj.StopFiring();
                }

                if (gameObject.tag == "tagObstacles")
                {
                    // The guard keeps the shared count from going below zero.
                    if (createtrack.totalObstacles > 0)
                        createtrack.totalObstacles--;
                }
                gameObject.SetActive(false);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
