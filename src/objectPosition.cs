/*
 * Caches the player truck's transform and its own transform in Start; Update does nothing with
 * them.
 */
using UnityEngine;

public class objectPosition : MonoBehaviour
{
    Transform trPlayerTruck;
    Transform thisTransform;
    void Start()
    {
        trPlayerTruck = GameObject.Find("playertruck").transform;
        thisTransform = transform;
    }
    void Update()
    {


    }
}
