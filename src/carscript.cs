/*
 * Runs the player truck in an endless-runner scene. FixedUpdate moves it forward along negative z
 * at carInitialSpeed and clamps it to the road, while Update steers from device tilt or the arrow
 * keys, tracks distance and advances the power-up state machine. Awake and Start look up scene
 * objects and sounds by name, then an intro coroutine keeps the main camera off until a scripted
 * fly-in ends. Named enemy projectiles cost life points unless the power-up or its blink is
 * active, and triggers collect cash and ammo or change the difficulty. Static fields share state
 * with other scripts and are reset on each scene load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class carscript : MonoBehaviour

{
	private float translation;

	private float fWheelSpeed = 50f;

	private float fWheelInitialSpeed = 50f;

	private float fWheelPowerSpeed = 60f;

	float carTurnAngle;

	float turnAngle;


	/// <summary>
	/// Forward speed read by every FixedUpdate: 40 in Start, 60 once the intro ends, and
	/// carPowerSpeed while the power-up runs.
	/// </summary>
	public static float carInitialSpeed ;
	public static float carMaxSpeed ;
	public static float carPowerSpeed ;
	float speedBooster;//speedincrements
	private float tempCarSpeed;


	Transform carTransform;

	/// <summary>
	/// Lerp weight for accel1; Start sets it to 0, and at weight 0 Lerp returns oldAccel1
	/// unchanged.
	/// </summary>
	float biasFraction ;


	/// <summary>
	/// Half the road width in x. FixedUpdate clamps the truck to plus or minus this value, and
	/// Update narrows steering beyond it.
	/// </summary>
	float roadBoundary;
	
	public static bool isStartingScenario = true;


	Vector3 accel1;
	Vector3 oldAccel1;
	Vector3 accel2;
	Vector3 oldAccel2;

	GameObject goSnow;
	
	/// <summary>
	/// FOR POWER-UP
	/// </summary>

	public enum StromStatus
	{
	    deactive=0,
		running=1,
		blinking=2,
		finished=3,
		FOV=4
	}
	/// <summary>
	/// Power-up lifecycle: startNOSPower sets running, 12 s later Update sets blinking, 3 s of
	/// blinking gives finished, then FOV while the zoom unwinds, then deactive. SaveMeBlink jumps
	/// straight to blinking.
	/// </summary>
	public static StromStatus stromstatus=StromStatus.deactive;
	
	int cashValue;
	
	bool blnGameOver;
	
	bool isBlinking=false;

	/// <summary>
	/// Seconds spent blinking so far, compared in Update against BlinkingEndTime (3 s).
	/// </summary>
	private float BlinkingStartTime ;

	private float BlinkingEndTime=3f;

	/// <summary>
	/// Clock for the flicker pattern; it is reset together with BlinkingStartTime when blinking
	/// ends.
	/// </summary>
	private float flickerReset;

	private Renderer[] carRenderers;
	
	private int carLifes;
	
	
	public static bool isGameOver=false;
	
	bool isCameraShaking=false;

	private float LevelTime=0f;
	
	private float LevelDistance=0f;
	
	public static float runDistance=0f;
	
	int cashValueIncrement=20;
	
	public static bool isLevelUnlocked=false;

	private TextMesh textTime;

	private TextMesh textSpeed;

	private TextMesh textPoints;

	private TextMesh textCountDown;

	private float countDown;

	bool isCountDown=true;

	private GameObject goWheelFL;
	private GameObject goWheelFR;
	private GameObject goWheelRL;
	private GameObject goWheelRR;
	private GameObject goStromPower;
	
	private GameObject goStormEffect;

	private GameObject goTruckBody;
	
	float fStromPowerStartTimer=0f;

	/// <summary>
	/// Seconds the power-up stays in running before Update switches it to blinking.
	/// </summary>
	float fStromPowerEndTimer=12f;

	float fHollowPowerStartTimer=0f;

	float fHollowPowerEndTimer=12f;
	
	float fJumboPowerStartTimer=0f;

	float fJumboPowerEndTimer=12f;
	
	
	
	private bool blnShotAnimation;
	public Transform trPlayerTruck;
	
	private Camera camMain;
	private Color fogColor;
	 private Color effectColor;
	 private Color effectSpecColor;
	 private Color effectEmissionColor;

	public int playerResistance ;
	
	public static bool blnPause ;
	//power up
	
	public static int cntPlayerLife ;
	
	 public GameObject leftTrack;
	 public GameObject rightTrack;
	 public GameObject explosion;
	 public GameObject playerExplosion;
	 public GameObject tornadoEffect;
	
	/// <summary>
	/// Alternate cameras for the death sequence; one is picked at random, and all are disabled
	/// again afterward.
	/// </summary>
	public GameObject[] cameraShot;
	
	/// <summary>
	/// Index 0 receives bullet pickups and index 1 receives grenade, missile and rocket pickups, so
	/// OnTriggerEnter needs at least two entries.
	/// </summary>
	public GameObject[] listOfWeapons ;
	
	Vector3 lastPosition;

	public static bool isTruckCrashed;
	
	GameObject goGround;
	GameObject goGround1;
	GameObject goGround2;
	GameObject goGround3;
	
	GameObject goRoad;
	GameObject goRoad1;
	GameObject goRoad2;
	GameObject goRoad3;
	
	
	Color normalSkyColor;
	Color normalGroundColor;
	Color normalRoadColor;
	Color normalRoadColorSide;
	Material matTemp;
	
	GameObject objGamePlayUI;
	GameObject objLight;
	Camera mainCamera;
	
	

	/// <summary>
	/// Indexes into arrSounds. The length entry sizes the array, and the military_attack to
	/// military_reloading block is used as a random range, so new voice clips must sit inside that
	/// block, before length.
	/// </summary>
	private enum sounds 
	{
		bg,
		buttonclick,
		coincollect,
		ammocollect,
		nitro,
		military_alarm,
		military_attack,
		military_baseunderattack,
		military_CoverMe,
		military_enemydown,
		military_enemyspotted,
		military_fire,
		military_getready,
		military_GoGoGo,
		military_ineedbackup,
		military_letsmove,
		military_moveout,
		military_reloading,
		length
	};

	private AudioSource[] arrSounds;
	
	
	void Awake()
	{
		// Keeps the screen from sleeping during play.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		// Static fields keep their values across scene loads, so they are reset here for each new
		// run.
		stromstatus=StromStatus.deactive;
		// GetInt returns 0 for a missing key, so the first run stores 1.
		PlayerPrefs.SetInt("totalfights",PlayerPrefs.GetInt("totalfights")+1);
		isTruckCrashed=false;
		isStartingScenario=true;
		
		mainCamera=Camera.main;
		// The main camera stays off until StartingScenario hands over from the intro camera.
		mainCamera.enabled=false;
		runDistance=0f;
		goStromPower=GameObject.Find("power1").gameObject;
		goStromPower.SetActive(false);
		
		camMain=GameObject.Find("Main Camera").GetComponent<Camera>();
		
		goGround=GameObject.Find("track_jungle/ground");
		goGround1=GameObject.Find("track_jungle1/ground1");
		goGround2=GameObject.Find("track_jungle2/ground2");
		goGround3=GameObject.Find("track_jungle3/0/ground3");
	
	}


	// Use this for initialization
	void Start()
	{
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		// Only the camera lookup runs before the coroutine's first 0.2 s wait. That gives the rest
		// of Start time to fill arrSounds before any clip plays.
		StartCoroutine(StartingScenario());
		objGamePlayUI=GameObject.Find("scriptObject");
		objLight=GameObject.Find("Directional_light");

		playerExplosion=GameObject.Find("playerexplosion");
		playerExplosion.SetActive(false);
		
		arrSounds=new AudioSource[(int)sounds.length];
		// Random.Range with ints excludes the upper bound, so this picks snd_bg1, snd_bg2 or
		// snd_bg3.
		arrSounds[(int)sounds.bg]=GameObject.Find("sounds/snd_bg"+Random.Range(1,4)).GetComponent<AudioSource>();
		arrSounds[(int)sounds.buttonclick]=GameObject.Find("sounds/snd_btnclick").GetComponent<AudioSource>();
		arrSounds[(int)sounds.ammocollect]=GameObject.Find("sounds/snd_collect_ammo").GetComponent<AudioSource>();
		arrSounds[(int)sounds.coincollect]=GameObject.Find("sounds/snd_collect_coin").GetComponent<AudioSource>();
		arrSounds[(int)sounds.nitro]=GameObject.Find("sounds/snd_collect_nitro").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_alarm]=GameObject.Find("sounds/snd_military_alarm").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_attack]=GameObject.Find("sounds/snd_military_attack").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_baseunderattack]=GameObject.Find("sounds/snd_military_baseunderattack").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_CoverMe]=GameObject.Find("sounds/snd_military_CoverMe").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_enemydown]=GameObject.Find("sounds/snd_military_enemydown").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_enemyspotted]=GameObject.Find("sounds/snd_military_enemyspotted").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_fire]=GameObject.Find("sounds/snd_military_fire").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_getready]=GameObject.Find("sounds/snd_military_getready").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_GoGoGo]=GameObject.Find("sounds/snd_military_GoGoGo").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_ineedbackup]=GameObject.Find("sounds/snd_military_ineedbackup").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_letsmove]=GameObject.Find("sounds/snd_military_letsmove").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_moveout]=GameObject.Find("sounds/snd_military_moveout").GetComponent<AudioSource>();
		arrSounds[(int)sounds.military_reloading]=GameObject.Find("sounds/snd_military_reloading").GetComponent<AudioSource>(); 
		
		Invoke("StartBGMusic",1f);
		
		
		// Intro speed; StartingScenario raises it to 60 when control passes to the player.
		carInitialSpeed=40f;
		carMaxSpeed=80f;
		speedBooster=2.0f;//speedincrements

		//power up
		carPowerSpeed=150f;
		
		carTransform=this.gameObject.transform;
		roadBoundary=6.5f;

		carTurnAngle = 30.0f;

		//biasfraction controls lerp speed
		biasFraction = 0f;
		
		//for blinking
		carRenderers=this.gameObject.GetComponentsInChildren<Renderer>();
		

		
		stromstatus=StromStatus.deactive;
		
		
		// Seeds the distance measurement so the first Update adds only real movement.
		lastPosition=transform.position;
		
		blnPause=false;
		
	}
				
	/// <summary>
	/// Intro timeline of about 4.2 s. At 0.2 s come the explosion and alarm, 1.2 s later the
	/// get-ready voice, and 1.8 s after that two 0.5 s camera tweens. The first tween lifts the
	/// camera to height 7; the second moves it to 10 units lower z than the truck.
	/// </summary>
	private IEnumerator StartingScenario()
	{
		
		GameObject startingScenarioCam=GameObject.Find("startingscenario_cam");//scenario camera

		yield return new WaitForSeconds(0.2f);	
		GameObject.Find("startingscenario/BasicExplosion").SetActiveRecursively(true);
		arrSounds[(int)sounds.military_alarm].Play();
		arrSounds[(int)sounds.military_GoGoGo].Play();
		yield return new WaitForSeconds(1.2f);
		arrSounds[(int)sounds.military_getready].Play();
		yield return new WaitForSeconds(1.8f);
		// ObjectLookAt is turned off so it does not override the rotation tween.
		startingScenarioCam.GetComponent<ObjectLookAt>().enabled=false;
		
		iTween.MoveTo(startingScenarioCam, iTween.Hash("x",0f, "y",7, "time", 0.5f, "easetype", iTween.EaseType.linear) );
		iTween.RotateTo(startingScenarioCam, iTween.Hash("x",18, "y",180,"z",0, "time", 0.5f, "easetype", iTween.EaseType.linear) );
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(startingScenarioCam, iTween.Hash("z",(carTransform.position.z-10f), "time", 0.5f, "easetype", iTween.EaseType.linear) );
		yield return new WaitForSeconds(0.5f);
		
		// The main camera starts where the intro camera stopped, so the view does not jump at the
		// switch.
		mainCamera.transform.position=startingScenarioCam.transform.position;
		startingScenarioCam.GetComponent<Camera>().enabled=false;
		mainCamera.enabled=true;
		isStartingScenario=false;
		carInitialSpeed=60f;
		
    }
	
	public void StartBGMusic()
	{
		arrSounds[(int)sounds.bg].Play();
	}
    public void StopBGMusic()
	{
		arrSounds[(int)sounds.bg].Stop();
	}
	
	// Update is called once per frame
	void Update()
	{
		// Both flags also freeze the power-up and blink timers, since those advance only in this
		// method.
		if(isGameOver || blnPause)
		{
			return;
		}
		
		//count distance
		float fTempDistance=Vector3.Distance(transform.position,lastPosition);
		// Adds the distance moved since the last frame.
		runDistance+=fTempDistance;
		lastPosition=transform.position;
		
	    // Outside the road edge the steering yaw is limited to 10 degrees instead of carTurnAngle.
	    if(carTransform.position.x > roadBoundary || carTransform.position.x < -(roadBoundary))
		{
            turnAngle = 10.0f;
        }
		else
		{
            turnAngle=carTurnAngle;
		}	
		
		//rotate truck and control movement
        carTransform.eulerAngles = new Vector3(0,Input.acceleration.normalized.x * turnAngle,0);

        //accel lerping
        accel1 = Vector3.Lerp(oldAccel1, Input.acceleration * -70.0f, biasFraction);
        oldAccel1 = accel1;


		// for left and right movement turnangle must be 0
		if(Input.acceleration.normalized.x * 100 >= 70)
		{	
			carTransform.eulerAngles=new Vector3(0,0,0);
			carTurnAngle=0f;
		}
		else
		{
			carTurnAngle = 30.0f;
		}
		
		if(Input.acceleration.normalized.x * 100 <= -(70))
		{
			carTransform.eulerAngles=new Vector3(0,0,0);
			carTurnAngle=0f;
		}
		else
		{
			carTurnAngle = 30.0f;
		}
		
		// Keyboard input jumps straight to a fixed x of 4 (left) or -4 (right) rather than moving
		// gradually; with both keys held, the truck ends at -4.
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			carTransform.position=new Vector3(4f,carTransform.position.y,carTransform.position.z);
		}
		if(Input.GetKey(KeyCode.RightArrow))
		{
			carTransform.position=new Vector3(-4f,carTransform.position.y,carTransform.position.z);
		}
		
		if(isCameraShaking)
		{
			CameraShake(mainCamera.gameObject);
		}
		
		if(isBlinking)
		{
			flickerReset+=Time.deltaTime;
		    foreach(var r in carRenderers)
			{
		    	if(r.name!="muzzle_flash")
				{
					// A renderer is hidden while flickerReset modulo 0.5 is below 0.125, so each
					// half second is 0.125 s off and 0.375 s on. At 0.6 s the remainder 0.1 gives
					// floor(-0.025) = -1, so the renderer is hidden. Muzzle flash renderers are
					// left alone.
					r.enabled= ((Mathf.Floor (flickerReset % 0.5f - 0.125f) < 0) ? false : true);
				}
		    }
			BlinkingStartTime+=Time.deltaTime;
		}
		
		
		// After 3 s of blinking, all renderers are shown again. A power-up still in blinking moves
		// on to finished so the camera zoom can unwind.
		if(BlinkingStartTime>=BlinkingEndTime)
		{
			flickerReset=0f;
			BlinkingStartTime=0f;
			isBlinking=false;
			StopBlinking();
			if(stromstatus==StromStatus.blinking)
			{
				stromstatus=StromStatus.finished;
			}
		}
		
		switch(stromstatus)
		{
		// While running, the field of view grows by 1 per frame while it is at or below 100, so it
		// tops out at 101.
		case StromStatus.running:
			isCameraShaking=true;
			if(camMain.fieldOfView<=100)
				camMain.fieldOfView+=1;
			fStromPowerStartTimer+=Time.deltaTime;
			break;
		// finished lasts a single frame before the zoom-out state.
		case StromStatus.finished:
			stromstatus=StromStatus.FOV;
			break;
		case StromStatus.FOV:
			// Shrinks by 1 per frame and never below 60, then ends the power-up; from 101 this
			// takes 41 frames.
			camMain.fieldOfView=Mathf.Max(60,camMain.fieldOfView-1);
			if(camMain.fieldOfView<=60)
				stromstatus=StromStatus.deactive;
			break;
		}
		
		// After 12 s of running, the effects end, the 3 s blink starts, and the speed saved by
		// startNOSPower is restored.
		if(fStromPowerStartTimer>=fStromPowerEndTimer)
		{
			isBlinking=true;
			isCameraShaking=false;
			objLight.GetComponent<lightflicker>().enabled=false;
			
			goStromPower.SetActive(false);
			tornadoEffect.SetActive(false);
			fStromPowerStartTimer=0f;
			stromstatus=StromStatus.blinking;
			carInitialSpeed=tempCarSpeed;
		}
	}
	
	
	void StopBlinking()
	{
	    foreach(var r in carRenderers)
		{
	    	if(r.name!="muzzle_flash")
			{
				r.enabled=true;
			}
	    }
	 }
	
	
	void StartCameraShaking()
	{
		isCameraShaking=true;
	}
	
	
	void StopCameraShaking()
	{
		isCameraShaking=false;
	}
	
	/// <summary>
	/// Moves the camera from its current position by a random offset of up to 0.05 on each axis;
	/// Update calls it every frame while isCameraShaking is set.
	/// </summary>
	void CameraShake(GameObject objCam)
	{
	    Vector3 originalPos =objCam.transform.position;
	    
	    originalPos.x=(Random.Range(originalPos.x-0.05f,originalPos.x+0.05f));
		originalPos.y=(Random.Range(originalPos.y-0.05f,originalPos.y+0.05f));
		originalPos.z=(Random.Range(originalPos.z-0.05f,originalPos.z+0.05f));
    	objCam.transform.position=new Vector3(originalPos.x,originalPos.y,originalPos.z);
	}
	
	
	
	void FixedUpdate()
	{
		if(isGameOver || blnPause)
		{
			return;
		}
		        
		// Inside FixedUpdate, Time.deltaTime gives the fixed step, so at speed 60 with a 0.02 s
		// step the truck advances 1.2 units per step.
		translation = Time.deltaTime*carInitialSpeed;

        // Translate works in local space, so forward motion follows the yaw set in Update.
        carTransform.Translate(0,0,-translation);

	    // Clamps after moving; for example, an x of 7.1 becomes 6.5.
	    if(carTransform.position.x > roadBoundary)
		{
			carTransform.position=new Vector3(roadBoundary,carTransform.position.y,carTransform.position.z);
		}

		if(carTransform.position.x < -roadBoundary)
		{
			carTransform.position=new Vector3(-roadBoundary,carTransform.position.y,carTransform.position.z);
		}

		
	}

	void Start_Machinegun()
	{
		// SendMessage reaches every component on this object that has a Fire method.
		SendMessage("Fire");
	}
	void Start_Machinegun_Seconday()
	{
		GameObject.Find("Weapon_Secondary").SendMessage("Fire_Secondary");
	}
	
	void Start_Machinegun_Primary()
	{
		GameObject.Find("Weapon_Primary").SendMessage("Fire_Primary");
	}

	void addPoints()
	{
		// Each cash pickup adds cashValueIncrement (20) straight to the saved total.
		PlayerPrefs.SetInt("totalcash",PlayerPrefs.GetInt("totalcash")+cashValueIncrement);
	}
	
	/// <summary>
	/// Punches the truck's scale with amount 6.5, then after 0.3 s tweens its scale to 6.5 on every
	/// axis.
	/// </summary>
	IEnumerator punchScale()
	{
		float scaleSize=6.5f;
		Hashtable htArgs=new Hashtable();
		htArgs.Add("x",scaleSize);
		htArgs.Add("y",scaleSize);
		htArgs.Add("z",scaleSize);
		htArgs.Add("easetype",iTween.EaseType.linear);
		htArgs.Add("looptype",iTween.LoopType.none);
		iTween.PunchScale(this.gameObject,htArgs);
		yield return new WaitForSeconds(0.3f);
		htArgs=new Hashtable();
		htArgs.Add("x",scaleSize);
		htArgs.Add("y",scaleSize);
		htArgs.Add("z",scaleSize);
		htArgs.Add("easetype",iTween.EaseType.linear);
		htArgs.Add("looptype",iTween.LoopType.none);
		iTween.ScaleTo(this.gameObject,htArgs);

	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(isGameOver)
		{	
			return;
		}
		// Damage depends on the exact object name: bullet 1, grenade 2, rocket 3, missile 5.
		string strName=collision.gameObject.name;
		switch(strName)
		{
		case "enemybullet":
			// The check comes before the subtraction, so a missile hit at 2 life points leaves -3.
			if(cntPlayerLife>0)
			{
				DecreasePlayerLife(1);
			}
			break;
		case "enemygrenade":
			if(cntPlayerLife>0)
			{
				DecreasePlayerLife(2);
			}
			break;
		case "enemyrocket":
			if(cntPlayerLife>0)
			{
				DecreasePlayerLife(3);
			}
			break;
		case "enemymissile":
			if(cntPlayerLife>0)
			{
				DecreasePlayerLife(5);
			}
			break;
		}
	}
	
	void DecreasePlayerLife(int damage)
	{
	
		// While the power-up is running or blinking, hits change neither the life count nor the UI
		// bar.
		if(stromstatus==StromStatus.running || stromstatus==StromStatus.blinking)
		{
		}
		else
		{
			cntPlayerLife-=damage;
			objGamePlayUI.SendMessage("LifebarMinus",damage);
		}
	}
	
	public void SaveMeBlink()
	{
		// Starts the 3 s invulnerable blink without the power-up's speed, light or camera effects.
		isBlinking=true;
		stromstatus=StromStatus.blinking;
	}
	
	public void KillPlayer()
	{
		StartCoroutine(DetonatePlayer());
	}
	

	
	public void startNOSPower()
	{
		// A second pickup during running is ignored, so tempCarSpeed keeps the speed from before
		// the boost instead of 150.
		if(stromstatus==StromStatus.running)
		{
			return;	
		}
		objLight.GetComponent<lightflicker>().enabled=true;
		arrSounds[(int)sounds.nitro].Play();
		stromstatus=StromStatus.running;
		goStromPower.SetActive(true);
		tornadoEffect.SetActive(true);
		tempCarSpeed=carInitialSpeed;
		carInitialSpeed=carPowerSpeed;		
	}
	
	/// <summary>
	/// Death sequence: the music stops, a random camera shot is enabled, and the explosion is shown
	/// for 1.5 s. A fire effect then spawns at the truck, and 1 s later all shot cameras are turned
	/// off.
	/// </summary>
	IEnumerator DetonatePlayer()
	{
		arrSounds[(int)sounds.bg].Stop();
		ChangeCameraShot();
		// The explosion is placed at height 3 above the truck's x and z.
		playerExplosion.transform.position=new Vector3(this.transform.position.x,3f,this.transform.position.z);
		playerExplosion.SetActive(true);

		yield return new WaitForSeconds(1.5f);
		
		playerExplosion.SetActive(false);
		
		Object objPlayerFire=Resources.Load("Prefabs/Effects/explosions/fireafterexplosion");
		Instantiate(objPlayerFire,new Vector3(this.transform.position.x,1.5f,this.transform.position.z),this.transform.rotation);
		
		Invoke("StopCameraShot",1f);

	}
	
	
	void ChangeCameraShot()
	{
		if(cameraShot.Length>0)
		{
			// Int Random.Range excludes the maximum, so any index from 0 to Length-1 can be
			// picked.
			cameraShot[Random.Range(0,cameraShot.Length)].GetComponent<Camera>().enabled=true;
		}
	}
	void StopCameraShot()
	{
		if(cameraShot.Length>0)
		{
			
			for(int i=0;i<cameraShot.Length;i++)
			{
				cameraShot[i].GetComponent<Camera>().enabled=false;
			}
		}
	}
	
	void OnTriggerEnter(Collider collision)
	{
		if(isGameOver)
		{
			return;
		}
		string strName=collision.gameObject.name;
		string strTag=collision.gameObject.tag;
		switch(strName)
		{
		case "weaponrange":
			// Plays one of the 11 clips from military_attack to military_reloading, since the
			// upper bound length is excluded.
			arrSounds[Random.Range((int)sounds.military_attack,(int)sounds.length)].Play();
			break;
		// Each difficulty marker passes the next level in the cycle: low to mid, mid to high, then
		// high back to low.
		case "lowdiff(Clone)":
				objGamePlayUI.SendMessage("ChangeDifficulty","mid");
			break;
		case "middiff(Clone)":
				objGamePlayUI.SendMessage("ChangeDifficulty","high");
			break;
		case "highdiff(Clone)":
				objGamePlayUI.SendMessage("ChangeDifficulty","low");
			break;
		}
		
		// Tag checks run after the name switch, so one object can trigger both.
		if(strTag=="tagCash")
		{
			// The pickup is deactivated rather than destroyed.
			collision.gameObject.SetActive(false);
			arrSounds[(int)sounds.coincollect].Play();
			addPoints();

		}
		else if(strTag=="tagAmmos")
		{

			arrSounds[(int)sounds.ammocollect].Play();
			collision.gameObject.SetActive(false);
			//add bullets to weapons
			switch(strName)
			{
			// All three bullet pickups add 10 rounds to weapon 0 and update the right-hand
			// counter.
			case "ammo_bullet_MG(Clone)":
			case "ammo_bullet_TG(Clone)":
			case "ammo_bullet_SG(Clone)":
				listOfWeapons[0].SendMessage("AddBullets",10);
				objGamePlayUI.SendMessage("BulletCounterRight");
				break;
			case "ammo_grenade(Clone)":
				
				listOfWeapons[1].SendMessage("AddBullets",10);
				objGamePlayUI.SendMessage("BulletCounterLeft");
				break;
			case "ammo_missile(Clone)":
				// Missiles and rockets add 5 to the same weapon that receives grenades.
				listOfWeapons[1].SendMessage("AddBullets",5);
				objGamePlayUI.SendMessage("BulletCounterLeft");
				break;
			case "ammo_rocket(Clone)":
				listOfWeapons[1].SendMessage("AddBullets",5);
				objGamePlayUI.SendMessage("BulletCounterLeft");
				break;
			}


		}
	}
	
}
