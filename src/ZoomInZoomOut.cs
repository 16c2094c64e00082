using UnityEngine;

public class ZoomInZoomOut : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// The clamp of a constant always gives 0.5, so halo strength is set to 0.5 every frame.
		RenderSettings.haloStrength = (Mathf.Clamp (.5f, .2f, .7f));

	}
}
