/*
 * Shows a button that, when clicked, sets the renderer material's main, specular and emission
 * colors to values prepared once in Start.
 */
using UnityEngine;

public class test : MonoBehaviour {
	
	private Color effectColor;
	private Color effectSpecColor;
	private Color effectEmissionColor;
	
// Use this for initialization
	void Start () {
		// Components are divided by 255 because Color takes 0 to 1, so 25 gives about 0.098.
		effectColor = new Color(25f/255f,25f/255f,25f/255f);
		effectSpecColor = new Color(50f/255f,50f/255f,50f/255f);
		effectEmissionColor = new Color(0f/255f,0f/255f,0f/255f);
	}
	
// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(0,0,100,100), "Change"))
		{
			transform.GetComponent<Renderer>().material.SetColor("_Color",effectColor);
			transform.GetComponent<Renderer>().material.SetColor("_SpecColor",effectSpecColor);
			transform.GetComponent<Renderer>().material.SetColor("_Emission",effectEmissionColor);
		}
	}
}
