/*
 * Spins this object each frame about one local axis, chosen by a single letter in either case.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour 
{
    public float rotationSpeed;
    public string rotaionAxis;
	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	    // Any value other than X, Y or Z (in either case), including empty, leaves the object
	    // still.
	    if(rotaionAxis == "X" || rotaionAxis == "x")
        {
            // rotationSpeed is in degrees per second, since it is scaled by deltaTime.
            transform.Rotate(new Vector3(rotationSpeed, 0f, 0f) * Time.deltaTime);
        }
        else if (rotaionAxis == "Y" || rotaionAxis == "y")
        {
            transform.Rotate(new Vector3(0f, rotationSpeed, 0f) * Time.deltaTime);
        }
        else if (rotaionAxis == "Z" || rotaionAxis == "z")
        {
            transform.Rotate(new Vector3(0f, 0f, rotationSpeed) * Time.deltaTime);
        }
	}
}
