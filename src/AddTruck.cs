/*
 * Sets up the starting scene in Awake: three road block prefabs laid end to end 1392 units apart
 * along negative z, then the player's chosen truck, which the starting camera is made to follow.
 */
using UnityEngine;

public class AddTruck : MonoBehaviour
{
	
	
	private GameObject playerTruck;
	private string carname;
	private string truckName;
	private int TruckNo;
	
	
	void Awake()
	{
		Instantiate(Resources.Load("prefabs/roadpatch/roadBlock"), new Vector3(0,0,0),Quaternion.Euler(0,0,0));
		Instantiate(Resources.Load("prefabs/roadpatch/roadBlock1"), new Vector3(0,0,-1392f),Quaternion.Euler(0,0,0));
		Instantiate(Resources.Load("prefabs/roadpatch/roadBlock2"), new Vector3(0,0,-2784f),Quaternion.Euler(0,0,0));
		
		// The prefab path is built from the saved "selectedtank" index; for example, 2 gives
		// "prefabs/playertrucks/2_playertruck".
		truckName = "prefabs/playertrucks/" + PlayerPrefs.GetInt("selectedtank") + "_playertruck";
		playerTruck = Instantiate(Resources.Load(truckName), new Vector3(0,0,-15),Quaternion.Euler(0,0,0)) as GameObject;
		playerTruck.name = "playertruck";
		
		GameObject.Find("startingscenario_cam").GetComponent<ObjectLookAt>().target = playerTruck.transform;
		
		
	}
	
	void Start()
	{
		
	}
}
