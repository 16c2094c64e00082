/*
 * Jitters the object along its local z every frame, using a fresh random value between minRange
 * and maxRange and leaving x and y alone. It holds still while the game is paused or over.
 */
using UnityEngine;

public class objectshake : MonoBehaviour
{
    public float minRange;
    public float maxRange;
    Vector3 vLocalPosition;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (carscript.blnPause == true || carscript.isGameOver == true)
        {
            return;
        }

        vLocalPosition = transform.localPosition;
        vLocalPosition.z = UnityEngine.Random.Range(minRange, maxRange);
        transform.localPosition = vLocalPosition;
    }
}
