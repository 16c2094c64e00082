/*
 * Sets up the player truck's weapon models and turns touch-button presses into fire messages.
 * Start registers press and release handlers on each button, reads the two weapon codes saved for
 * the selected truck, then turns on and tints the matching models. Whether a second weapon exists
 * decides which truck child the right button fires. A press makes the button glow and sends a fire
 * message; a release restores the unlit material.
 */
using UnityEngine;



public class Shoot : MonoBehaviour {

	public ObserverCollider [] allColliders;
	public Material matGlowOn;
	public Material matGlowOff;	

	public Transform trBulletLeft;
	public Transform trBulletRight;


	public Transform trGrnadeLeft;

	public Transform trRocketLeft;

	public Transform trMissileLeft;
	
	private string strWeapon1;	
	private string strWeapon2;	
	private Transform trWeapon1;	
	private Transform trWeapon2;	
	private Transform trPlayerTruck;
	
	
	public Material matTGBullet;

	public Material matSGBullet;
	
	public Material matMGBullet;
	
	/// <summary>
	/// Stays 1 unless Start finds a second weapon code other than "null".
	/// </summary>
	int NoOfWeapons = 1;
	
	int tempCnt = 1;
	// Use this for initialization
	void Start () {

		trPlayerTruck = GameObject.Find("playertruck").transform;
		foreach(ObserverCollider item in allColliders){ 
			item.TouchDown +=new ObserverColliderTouchEventHandler(processButtonsDown);			
			item.TouchUp +=new ObserverColliderTouchEventHandler(processButtonsUp);

			item.gameObject.SetActive(false);
		}
		
		strWeapon1 = CommonFunctions.getGameDictionaryData("playertruck_"+PlayerPrefs.GetInt("selectedtank")+"weapon1");
		
		strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_"+PlayerPrefs.GetInt("selectedtank")+"weapon2");
		
		
		
		// The bullet codes MG, SG and TG share the right bullet model and differ only in material,
		// while GL, RL and ML each switch on their own model. A code that matches none of these
		// leaves trWeapon1 unset.
		if(strWeapon1 == "MG"){
			
			trBulletRight.gameObject.SetActive(true);			
			// For MG the material goes on the first child's renderer, while SG and TG set it on
			// the bullet object itself.
			trBulletRight.GetChild(0).GetComponent<Renderer>().material = matMGBullet;			
			trWeapon1 = trBulletRight;
		}
		
		if(strWeapon1 == "SG"){
			
			trBulletRight.gameObject.SetActive(true);			
			trBulletRight.GetComponent<Renderer>().material = matSGBullet;			
			trWeapon1 = trBulletRight;
		}
		
		if(strWeapon1 == "TG"){
			
			trBulletRight.gameObject.SetActive(true);
			trBulletRight.GetComponent<Renderer>().material = matTGBullet;			
			trWeapon1 = trBulletRight;
		}
		
		if(strWeapon1 == "GL"){	
			
			trGrnadeLeft.gameObject.SetActive(true);			
			trWeapon1 = trGrnadeLeft;
		}
		
		if(strWeapon1 == "RL"){	
			
			trRocketLeft.gameObject.SetActive(true);			
			trWeapon1 = trRocketLeft;
		}

		if(strWeapon1 == "ML"){	
			
			trMissileLeft.gameObject.SetActive(true);			
			trWeapon1 = trMissileLeft;
		}

		// The literal text "null" marks a one-weapon truck: Start returns here, so NoOfWeapons
		// stays 1 and trWeapon2 stays unset.
		if(strWeapon2 == "null"){

			return;

		}
		else{
			
			NoOfWeapons = 2;
		}
		
		if(strWeapon2 == "MG") {
			
			trBulletLeft.gameObject.SetActive(true);			
			trBulletLeft.GetComponent<Renderer>().material = matMGBullet;						
			trWeapon2 = trBulletLeft;
		}
		
		if(strWeapon2 == "SG") {
			
			trBulletLeft.gameObject.SetActive(true);			
			trBulletLeft.GetComponent<Renderer>().material = matSGBullet;			
			trWeapon2 = trBulletLeft;
		}
		
		if(strWeapon2 == "TG") {
			
			trBulletLeft.gameObject.SetActive(true);			
			trBulletLeft.GetComponent<Renderer>().material = matTGBullet;			
			trWeapon2 = trBulletLeft;
		}
		
		if(strWeapon2 == "GL") {

			
			trGrnadeLeft.gameObject.SetActive(true);			
			trWeapon2 = trGrnadeLeft;
		}

		if(strWeapon2 == "RL") {
			
			trRocketLeft.gameObject.SetActive(true);			
			trWeapon2 = trRocketLeft;
		}

		if(strWeapon2 == "ML") {
			
			trMissileLeft.gameObject.SetActive(true);			
			trWeapon2 = trMissileLeft;
		}

	}
	
	// Update is called once per frame
	void Update () {

	}

	void Start_Machinegun_Left() {
		trPlayerTruck.GetChild(0).gameObject.SendMessage("Fire_Secondary");
	}
	
	void Start_Machinegun_Right() {
		trPlayerTruck.GetChild(1).gameObject.SendMessage("Fire_Primary");
	}

	/// <summary>
	/// The glow is applied before the switch, so every registered button lights up even when its
	/// name matches no case. All four left buttons fire through the same secondary path on child 0.
	/// </summary>
	public void processButtonsDown(ObserverTouch source) {

		string strBtnName = source.TouchCollider.name; 
		
		source.TouchCollider.GetComponent<Renderer>().material = matGlowOn;
		
		switch(strBtnName){
			
			case "btnGrenadeLeft":			
				Start_Machinegun_Left();
				break;			
			case "btnRocketLeft":			
				Start_Machinegun_Left();
				break;
			case "btnBulletLeft":			
				Start_Machinegun_Left();
				break;
			case "btnMissileLeft":			
				Start_Machinegun_Left();
				break;
			case "btnBulletRight":			
				// With two weapons the right button fires the primary gun on child 1. With one
				// weapon it falls back to the secondary message on child 0.
				if(NoOfWeapons == 2){
					Start_Machinegun_Right();
				}
				else{
					Start_Machinegun_Left();
				}
				break;
		}		
	}

	public void processButtonsUp(ObserverTouch source) {
		source.TouchCollider.GetComponent<Renderer>().material = matGlowOff;	
	}
}
