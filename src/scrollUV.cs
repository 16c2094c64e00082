/*
 * Scrolls the renderer's main texture by an offset derived from game time, skipping frames while
 * carscript's pause or game-over flag is set.
 */
using UnityEngine;

public class scrollUV : MonoBehaviour 
{
	public float z;
	
	// Scroll main texture based on time
	public float scrollSpeed_X = 0.5F;
	public float scrollSpeed_Y = 0.5F;
	public float scrollSpeed_Z = 0.5F;
	
	private float offsetX;
	private float offsetY;
	private float offsetZ;

	void Update () 
	{
		if(carscript.blnPause || carscript.isGameOver)
			return;
		
		// Offset is Time.time times speed and is not accumulated, so a speed of 0.5 at 4 seconds
		// gives 2.
		offsetX = Time.time * scrollSpeed_X;
		offsetY = Time.time * scrollSpeed_Y;
		offsetZ = Time.time * scrollSpeed_Z;
		
		if(z == 1f)
			GetComponent<Renderer>().material.mainTextureOffset = new Vector3(offsetX, offsetY, offsetZ);
		else
			GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetX, offsetY);
	}
}
