/*
 * Moves a traffic car along its own negative z axis at 60 units per second, scaled by frame time,
 * until carscript.isGameOver is set.
 */
using UnityEngine;

public class TrafficCar : MonoBehaviour {

	Transform vehicleTrans;	
	float fSpeedVehicle;	
	
	float translation;
	float VehicleXPos;
		
	void Start () {		
		
		fSpeedVehicle = 60.0f;
		vehicleTrans = transform;		

	}
	
	// Update is called once per frame
	void Update () {
		
		if(carscript.isGameOver){return;}
		
		translation =  Time.deltaTime * fSpeedVehicle;
		vehicleTrans.Translate(0, 0, -translation);

	}
}
