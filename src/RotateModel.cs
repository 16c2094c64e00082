/*
 * Shows a vehicle model with all four wheels spinning and offers three on-screen buttons that
 * change the model's first child material.
 */
using UnityEngine;

public class RotateModel : MonoBehaviour 
{
    public Material[] matColor;
    GameObject goWheelFL, goWheelFR, goWheelRL, goWheelRR;
    private float wheelSpeed = 5f;

	// Use this for initialization
    void Awake()
    {
        // GameObject.Find returns the first active object with that name anywhere in the scene,
        // not necessarily a child of this model. A missing name throws here.
        goWheelFL = GameObject.Find("FL").gameObject;
        goWheelFR = GameObject.Find("FR").gameObject;
        goWheelRL = GameObject.Find("RL").gameObject;
        goWheelRR = GameObject.Find("RR").gameObject;
    }
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Turns 5 degrees per frame, so the spin speed depends on the frame rate.
        goWheelFL.transform.Rotate(-Vector3.forward * wheelSpeed);
        goWheelFR.transform.Rotate(-Vector3.forward * wheelSpeed);
        goWheelRL.transform.Rotate(-Vector3.forward * wheelSpeed);
        goWheelRR.transform.Rotate(-Vector3.forward * wheelSpeed);
	}
    void FixedUpdate()
    {
    }

    void OnGUI()
    {
            
        
        // The buttons are 100 px squares along the right edge at 110 px intervals. matColor needs
        // at least three entries.
        if(GUI.Button(new Rect(Screen.width - 100, 0, 100, 100), "Red"))
        {
            transform.GetChild(0).GetComponent<Renderer>().material  = matColor[0];
        }
        if(GUI.Button(new Rect(Screen.width - 100, 110, 100, 100), "Yellow"))
        {
            transform.GetChild(0).GetComponent<Renderer>().material  = matColor[1];
        }
        if(GUI.Button(new Rect(Screen.width - 100, 220, 100, 100), "Blue"))
        {
            transform.GetChild(0).GetComponent<Renderer>().material = matColor[2];
        }
    }
}
