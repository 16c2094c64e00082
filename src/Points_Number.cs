using UnityEngine;
using System.Collections;
public class Points_Number : MonoBehaviour 
{
    public float speed;
    public float destroyTime;


    // Use this for initialization
    void Start()
    {
        StartCoroutine("DestroyGO");
    }

 



    // Update is called once per frame
    void Update()
    {
        // Rises at speed units per second until destroyTime removes it.
        transform.Translate(Vector3.up * speed * Time.smoothDeltaTime);       
    }

    IEnumerator DestroyGO()
    {
        yield return new WaitForSeconds(destroyTime);
        Destroy(this.gameObject);
    }
}
