using UnityEngine;

/// <summary>
/// Deactivates this object when an obstacle-tagged collider enters it, so it does not overlap that
/// obstacle.
/// </summary>
public class removeobstacles : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "tagObstacles")
        {
            gameObject.SetActive(false);
        }
    }
}
