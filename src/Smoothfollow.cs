/*
 * Places the main camera at a fixed height and a fixed distance ahead of the player truck along z,
 * turned to look back at it. The height and distance depend on the selected truck.
 */
using UnityEngine;

public class Smoothfollow : MonoBehaviour {
		public static Transform mycontroller;
		public ObserverCollider camColliders;
		public float distance;
		public float camYPos;
		private Transform trCam;
		private Camera cam1;
				
		// Use this for initialization
		void Start () {	
			cam1 = GameObject.Find( "Main Camera" ).GetComponent<Camera>();
			trCam = cam1.transform;
			

			// Truck indexes 0 to 3 each set a pair; for example, truck 2 puts the camera 19 ahead
			// and 11 up. Any other index keeps the inspector values.
			if(PlayerPrefs.GetInt("selectedtank") == 0) {
				distance = 14f;
				camYPos = 8f;
			}
			else if(PlayerPrefs.GetInt("selectedtank") == 1) {
				distance = 16f;
				camYPos = 9f;
			}
			else if(PlayerPrefs.GetInt("selectedtank") == 2) {
				distance = 19f;
				camYPos = 11f;
			}
			else if(PlayerPrefs.GetInt("selectedtank") == 3) {
				distance = 21f;
				camYPos = 13f;
			}

			mycontroller       = GameObject.Find("playertruck").transform;
		}
		
		// Update is called once per frame
		void Update () {			
			if(carscript.isGameOver){return;}
			
			// x eases toward 0 by 2·deltaTime per frame; for example, x 10 at 0.02 s gives 9.6.
			trCam.position = new Vector3(Mathf.Lerp(transform.position.x, 0, 2 * Time.deltaTime), camYPos, mycontroller.position.z + distance);
			trCam.rotation = Quaternion.Euler(new Vector3(18f, 180, 0));
		}
}
