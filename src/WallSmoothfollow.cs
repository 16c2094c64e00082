/*
 * Keeps this wall 300 units behind the player truck on z, in LateUpdate, after every Update has
 * run.
 */
using UnityEngine;

public class WallSmoothfollow : MonoBehaviour {
	
	Transform mycontroller;
	Transform trWall;	
	// Use this for initialization
	void Start () {
		trWall = transform;
		mycontroller       = GameObject.Find("playertruck").transform;
	}
	
	void LateUpdate () {	
		trWall.position = new Vector3(trWall.position.x, trWall.position.y, mycontroller.position.z - 300);
	}
}
