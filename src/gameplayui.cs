/*
 * Runs the in-game HUD for the player truck. At start it reads the selected truck's life, weapons
 * and ammo from the game dictionary and PlayerPrefs, shows only the matching weapon buttons, and
 * then keeps the distance, cash and ammo labels current. Touches from the ObserverCollider buttons
 * arrive in processButtonsDown and processButtonsUp, which fire weapons, pause, sell ammo and
 * reloads, and drive the save-me and game-over flow. Cash and ammo counts live in PlayerPrefs keys
 * such as "totalcash", "bullets", "rockets" and "missiles", and are written back after each
 * change. Pause state is shared through Time.timeScale and static carscript fields, and popups
 * slide with iTween using ignoretimescale so they still move while paused.
 */
using UnityEngine;
using System.Collections;
public class GameplayUI : MonoBehaviour {

	/// <summary>
	/// Start subscribes processButtonsDown and processButtonsUp to every collider in this array, so
	/// a button reacts to touches only if it is listed here.
	/// </summary>
	public ObserverCollider[] allColliders;

	public Material matGlowOn;
	public Material matGlowOff;

	//weapons & its ammo related
	public Transform trBulletRight, trRocketLeft, trMissileLeft;
	/// <summary>
	/// Two-character weapon codes cut from the dictionary entries, such as "MG" or "RL". strWeapon2
	/// holds the literal "null" when the truck has no secondary weapon.
	/// </summary>
	private string strWeapon1, strWeapon2;
	private Transform trWeapon1, trWeapon2;
	/// <summary>
	/// Start sets this to 2 when a secondary weapon exists.
	/// </summary>
	private int NoOfWeapons = 1;
	/// <summary>
	/// leftsideAmmos counts the secondary weapon and rightsideAmmos the primary. tmLeftAmmos1
	/// displays rightsideAmmos and tmLeftAmmos2 displays leftsideAmmos.
	/// </summary>
	public int leftsideAmmos, rightsideAmmos;

	private Transform trPlayerTruck;

	//life bar
	private int countSaveme=0;
	/// <summary>
	/// lifebarDivider is the bar width of one life point: the full bar's localScale.x divided by
	/// the truck's resistance. For example, a width of 10 with a resistance of 20 gives 0.5 per
	/// point.
	/// </summary>
	private Transform trLifeBar;
	private string cntLife;
	private int lifebarVal;
	private float lifebarDivider;
	
	//cash display
	public TextMesh tmCash,tmDistance ,tmLeftAmmos1,tmLeftAmmos2,tmCashMinusDisplay;
	/// <summary>
	/// Records whether the last fire button pressed was a secondary one, so UpdateBulletCounter
	/// knows which weapon's count to refresh.
	/// </summary>
	private bool btnLeftClicked;
	/// <summary>
	/// The distance rounded to two decimals, as displayed. It is compared against the saved
	/// "highscore" when the player dies.
	/// </summary>
	private float dispMiles;
	
	private Transform trCamMain;
	private Camera camGUI;
	/// <summary>
	/// While blnShake is true, Update jitters the camera until fShakeStartTimer reaches
	/// fShakeEndTimer and then resets both.
	/// </summary>
	private float fShakeStartTimer = 0f,fShakeEndTimer = 1f;
	private bool blnShake = false;
	private GameObject goGameOver;
	public TextMesh tmGameOverDistance,tmGameOverCash;	
	public Transform trPause,trCamerabtn;

	//popup menus
	public GameObject goGUI,goPopupbg,goPopupbullets, goPopuprockets,goPopupmissiles ,goPopupPause,goPopupHollow,goPopupLife,goPopupTornado,goPopupSaveme,
	goPopupInApp,goSocialPopup,goLoading;
	public GameObject goGameOverObjects;
	
	public TextMesh tmMessage,tmTitle,tmSavemeAmount;
	private TextMesh tmInAppTitle,tmInAppMsg,tmSocialMessage,tmSocialTitle;

	public GameObject goReloadLeft;
	public GameObject goReloadRight;

	//sounds
	public AudioSource asbuttonclick;
	public AudioSource auReload; //playreload sound put this in this script
	public AudioSource auReloadVoice;//playreloadvoice sound put this in this script

	private GameObject objCreateTrack;

	//save me variables
	private int savemeAmount = 0;
	/// <summary>
	/// Set once a scene load starts. After that, both touch handlers return at once.
	/// </summary>
	private bool isShowLoading = false;

	public Material matBtnWhite;

	public Material matBtnBlack;
	private GameObject achievementBox;

	private carscript objCarScript;
	private bool gotoGameOver;
	private float gameOverCamZPos;
	
	public TextMesh tmLeftReloadCost, tmRightReloadCost,tmNOSCost;
	
	/// <summary>
	/// The reload offer appears when primary ammo is at or below 20 or secondary ammo is at or
	/// below 5, but only if cash covers reloadCost. Shown reload buttons sit at x = ±reloadPosition
	/// and hidden ones at ±50. The exact-position checks in the BulletCounter methods rely on these
	/// values.
	/// </summary>
	private int showReloadPrimaryAfter = 20;
	private int showReloadSecondaryAfter = 5;
	private float reloadPosition = 18;
	private int reloadCost = 50;
	private int nosCost = 100;
	/// <summary>
	/// A copy of "totalcash" taken when an ammo pack popup opens. doneOk subtracts from this copy
	/// rather than re-reading PlayerPrefs.
	/// </summary>
	private int totalcash;

	/// <summary>
	/// Loads the saved count for a known ammo key. On the first run it seeds the count from the
	/// truck's "ammos1" entry (bullets) or "ammos2" entry (secondary) and saves it, so later runs
	/// carry the count over. Any other name leaves both counts unchanged, and int.Parse throws if
	/// the entry is not a whole number.
	/// </summary>
	private void SetAmmo(string ammoName) {
		if (ammoName == "bullets") {
			if(PlayerPrefs.HasKey(ammoName))
				rightsideAmmos = PlayerPrefs.GetInt(ammoName);
			else {
				rightsideAmmos = int.Parse(CommonFunctions.getGameDictionaryData("playertruck_" + PlayerPrefs.GetInt("selectedtank") + "ammos1"));
				PlayerPrefs.SetInt(ammoName, rightsideAmmos);
			}
		}
		else if(ammoName == "grenades" || ammoName == "rockets" || ammoName == "missiles") {
			if(PlayerPrefs.HasKey(ammoName))
				leftsideAmmos = PlayerPrefs.GetInt(ammoName);
			else {
				leftsideAmmos = int.Parse(CommonFunctions.getGameDictionaryData("playertruck_" + PlayerPrefs.GetInt("selectedtank") + "ammos2"));
				PlayerPrefs.SetInt(ammoName, leftsideAmmos);
			}
		}
	}

	// Use this for initialization
	private void Awake() {
		// Fills the cost labels in Awake so they are correct before the first frame draws.
		tmRightReloadCost.text = tmLeftReloadCost.text = "$" + reloadCost.ToString();
		tmNOSCost.text = "$" + nosCost.ToString();
	}
	private void Start () {
		// Derives the reload button's shown x from the missile button. For example, x = 16 gives
		// 18. The right button uses the negated value.
		reloadPosition = trMissileLeft.position.x + 2;
		achievementBox = GameObject.Find("achievement_box");

		objCreateTrack = GameObject.Find("scriptObject");
		objCarScript = GameObject.Find("playertruck").GetComponent<carscript>();

		trCamMain = GameObject.Find("Main Camera").transform;
		camGUI = GameObject.Find("GUI/camGUI").GetComponent<Camera>();
		trPlayerTruck = GameObject.Find("playertruck").transform;
		
		goPopupPause = GameObject.Find("Popup/popup_pause");
		tmInAppMsg = goPopupInApp.transform.FindChild("msg").GetComponent<TextMesh>();
		tmInAppTitle = goPopupInApp.transform.FindChild("title").GetComponent<TextMesh>();
		tmSocialMessage =goSocialPopup.transform.FindChild("msg").GetComponent<TextMesh>();
		tmSocialTitle = goSocialPopup.transform.FindChild("title").GetComponent<TextMesh>();

		// Both events go to this component for every listed collider, and the handlers route on
		// the collider's name.
		foreach (var item in allColliders)
		{
			item.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
			item.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);			
		}
		trLifeBar = GameObject.Find("GUI/top_center_lifebar/bar_green").transform;

		// The truck's resistance is the full life count. The shared static carscript.cntPlayerLife
		// starts full.
		cntLife = CommonFunctions.getGameDictionaryData("playertruck_" + PlayerPrefs.GetInt("selectedtank") + "resistance");
		lifebarVal= System.Convert.ToInt32(cntLife);

		lifebarDivider = trLifeBar.localScale.x / lifebarVal;

		carscript.cntPlayerLife = lifebarVal;

		//weapons intialization & setting ammo accordingly
		strWeapon1 = CommonFunctions.getGameDictionaryData("playertruck_" + PlayerPrefs.GetInt("selectedtank") + "weapon1").Substring(2,2);
		
		// An entry of "null" means there is no secondary weapon. Otherwise, as with weapon1, the
		// third and fourth characters become the code compared below.
		if(CommonFunctions.getGameDictionaryData("playertruck_" + PlayerPrefs.GetInt("selectedtank") + "weapon2") == "null") {
			strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_" + PlayerPrefs.GetInt("selectedtank") + "weapon2");
		}
		else {
			strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_" + PlayerPrefs.GetInt("selectedtank") + "weapon2").Substring(2,2);
		}
		// Hides every weapon button first, so only the ones matched below become visible.
		trPause.gameObject.SetActive(true);
		trBulletRight.gameObject.SetActive(false);
		trRocketLeft.gameObject.SetActive(false);
		trMissileLeft.gameObject.SetActive(false);
		
		// MG, TG and SG all use the same bullet button and the "bullets" key. Any other code
		// leaves trWeapon1 unset and rightsideAmmos at 0.
		if(strWeapon1 == "MG") {
			trBulletRight.gameObject.SetActive(true);
			trWeapon1 = trBulletRight;
			SetAmmo("bullets");
		}
		if(strWeapon1 == "TG") {
			trBulletRight.gameObject.SetActive(true);
			trWeapon1 = trBulletRight;
			SetAmmo("bullets");
		}

		if(strWeapon1 == "SG") {
			trBulletRight.gameObject.SetActive(true);
			trWeapon1 = trBulletRight;
			SetAmmo("bullets");
		}
		
		// With no secondary weapon, its ammo label is hidden. Otherwise RL and ML each enable
		// their own button and ammo key.
		if(strWeapon2 == "null") {
			tmLeftAmmos2.gameObject.active = false;
		}
		else {
			NoOfWeapons = 2;
			if(strWeapon2 == "RL") {
				trRocketLeft.gameObject.SetActive(true);
				trWeapon2 = trRocketLeft;
				SetAmmo("rockets");
			}
			else if(strWeapon2 == "ML") {
				trMissileLeft.gameObject.SetActive(true);
				trWeapon2 = trMissileLeft;
				SetAmmo("missiles");
			}
		}
		tmLeftAmmos1.text = rightsideAmmos.ToString();
		tmLeftAmmos2.text = leftsideAmmos.ToString();

		// Runs once at start so a reload button appears immediately if saved ammo is already low.
		CheckReload();
	}

	// Update is called once per frame
	private void Update () {
		// Distance is carscript.runDistance times a fixed factor, formatted to two decimals. For
		// example, 10000 becomes "5.40". dispMiles is parsed back from the same string, so the
		// stored high score matches the shown value.
		tmDistance.text = (carscript.runDistance * 0.0005399568f).ToString("f2");
		dispMiles = float.Parse((carscript.runDistance * 0.0005399568f).ToString("f2"));
		// Cash is re-read from PlayerPrefs every frame, so any deduction appears on the next
		// frame.
		tmCash.text = PlayerPrefs.GetInt("totalcash").ToString();

		// The shake timer advances with Time.deltaTime, so it stops counting while timeScale is 0.
		// Each frame of shaking picks a random camera height between 3.8 and 4.8.
		if(fShakeStartTimer >= fShakeEndTimer) {
			blnShake = false;
			fShakeStartTimer = 0;
		}
		if(blnShake) {
			Vector3 v = trCamMain.position;
			v.y = Random.Range(3.8f,4.8f);
			trCamMain.position = v;
			fShakeStartTimer += Time.deltaTime;			
		}
	}
	/// <summary>
	/// Each call restores exactly one life point, up to the truck's resistance. It widens the bar
	/// by one divider and moves its centre by half that, so the bar grows from one side only.
	/// </summary>
	private void LifebarPlus(int plus) {
		if(carscript.cntPlayerLife < int.Parse(cntLife)) {
			Vector3 v = trLifeBar.localScale;
			v.x += lifebarDivider;
			trLifeBar.localScale = v;
			
			v = trLifeBar.position;
			v.x += lifebarDivider/2;
			trLifeBar.position = v;		
			carscript.cntPlayerLife++;
		}
	}
	/// <summary>
	/// Shrinks the bar by damage points, again moving the centre by half the width change. The life
	/// count is read from carscript.cntPlayerLife, which this method does not change.
	/// </summary>
	private void LifebarMinus(int damage) {
		Vector3 v = trLifeBar.localScale;
		v.x -= (lifebarDivider * damage);
		trLifeBar.localScale = v;

		v = trLifeBar.position;
		v.x -= ((lifebarDivider * damage)/2);
		trLifeBar.position = v;		

		if(carscript.cntPlayerLife <= 0) {	
			if(dispMiles > PlayerPrefs.GetFloat("highscore")) {
				PlayerPrefs.SetFloat("highscore",dispMiles);
			}
			
			// The save-me price rises with each death in the run: 100, 300, 500, then 1000 for the
			// fourth death onward.
			countSaveme++;
			if(countSaveme == 1)
				savemeAmount = 100;
			else if(countSaveme == 2)
				savemeAmount = 300;
			else if(countSaveme == 3)
				savemeAmount = 500;
			else if(countSaveme >= 4)
				savemeAmount = 1000;

			// If the player can afford the price, the save-me popup slides in and the game pauses.
			// Otherwise the run ends at once through SavemeNo.
			if(PlayerPrefs.GetInt("totalcash") >= savemeAmount) {
				goPopupbg.GetComponent<Renderer>().enabled = true;
				iTween.MoveTo(goPopupSaveme, iTween.Hash("x",0,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
				tmSavemeAmount.text = savemeAmount.ToString();
				goPopupSaveme.SetActive(true);
				doPause();					
			}
			else {
				SavemeNo();
			}
		}
	}
	/// <summary>
	/// Checks cash again because the balance may have changed while the popup was open. On success
	/// it charges the price, resets the bar to full width 10 at its home position, and recomputes
	/// the divider from that width (a resistance of 20 gives 0.5). It then refills life, sets the
	/// car's speed to 60 and starts its blink.
	/// </summary>
	private void SavemeYes() {
		goPopupbg.GetComponent<Renderer>().enabled = false;
		iTween.MoveTo(goPopupSaveme, iTween.Hash("x",100,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));

		if(PlayerPrefs.GetInt("totalcash") >= savemeAmount) {
			doResume();
			showCashMinusEffect(savemeAmount);
			cntLife = CommonFunctions.getGameDictionaryData("playertruck_" + PlayerPrefs.GetInt("selectedtank") + "resistance");
			
			trLifeBar.localScale = new Vector3(10,1,1);
			trLifeBar.localPosition = new Vector3(0,0,-0.2f);
			
			lifebarVal= System.Convert.ToInt32(cntLife);
			lifebarDivider = trLifeBar.localScale.x / lifebarVal;
			carscript.cntPlayerLife = lifebarVal;		
			goPopupSaveme.SetActive(false);

			carscript.carInitialSpeed = 60;
			objCarScript.SaveMeBlink();
		}
		else {
			// When cash falls short, the game stays paused and shows the not-enough-cash message.
			gotoGameOver = true;
			doPause();
			goPopupbg.GetComponent<Renderer>().enabled = true;
			tmMessage.text = "Ooops!!!\n\nYou don't have\n\nenough cash";
			iTween.MoveTo(goSocialPopup, iTween.Hash("x",0.0f,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));			
		}
	}
	/// <summary>
	/// Ends the run. On Android it first reports the shown distance times 100 as a score, so "5.40"
	/// becomes 540.
	/// </summary>
	private void SavemeNo() {
		if (Application.platform == RuntimePlatform.Android) {
			Social.ReportScore((long)(float.Parse(tmDistance.text) * 100), CommonFunctions.HighScoresId, success => {
			    Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			});
		}
		// Time is resumed here so the camera tween and the WaitForSeconds in WaitForGameOver can
		// run.
		doResume();
		goPopupbg.GetComponent<Renderer>().enabled = false;
		iTween.MoveTo(goPopupSaveme, iTween.Hash("x",100,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));

		objCarScript.KillPlayer();
		goGUI.SetActive(false);
		goGUI.active = true;
		camGUI.gameObject.active = true;
		// The game-over labels copy the final distance and cash text from the HUD.
		tmGameOverDistance.text = tmDistance.text;
		tmGameOverCash.text = tmCash.text;
		StartCoroutine(WaitForGameOver());
		trCamMain.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		gameOverCamZPos = trCamMain.localPosition.z - 10;
		
		iTween.MoveTo(trCamMain.gameObject, iTween.Hash("y",4.3, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));


		// Set last. From then on processButtonsDown ignores every touch, and processButtonsUp
		// handles only the game-over buttons.
		carscript.isGameOver = true;
	}
	/// <summary>
	/// Shows the backdrop, then after two seconds of scaled time shows an ad and the game-over
	/// buttons.
	/// </summary>
	IEnumerator WaitForGameOver() {
		goPopupbg.GetComponent<Renderer>().enabled = true;
		 yield return new WaitForSeconds(2);
		CommonFunctions.showUnityAd();
		 goGameOverObjects.SetActive(true);
	}
	/// <summary>
	/// Fires the secondary weapon by message unless a storm is running. DontRequireReceiver keeps
	/// the call silent if nothing handles it, while the primary call below has no such option.
	/// </summary>
	private void Start_Machinegun_Left() {
		if(carscript.stromstatus == carscript.StromStatus.running) {
			return;
		}
		GameObject.Find("Weapon_Secondary").SendMessage("Fire_Secondary", SendMessageOptions.DontRequireReceiver);
	}
	private void Start_Machinegun_Right() {		
		if(carscript.stromstatus == carscript.StromStatus.running) {
			return;
		}
		GameObject.Find("Weapon_Primary").SendMessage("Fire_Primary");
	}
	/// <summary>
	/// Reads the remaining count from the MachineGun of the side last fired, shows it, re-checks
	/// the reload offer, and saves the count under the key for that weapon code.
	/// </summary>
	private void UpdateBulletCounter() {
		if(btnLeftClicked) {
			tmLeftAmmos2.text = trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().bulletsLeft.ToString();
			leftsideAmmos = int.Parse(tmLeftAmmos2.text);
			CheckReload();
			if(strWeapon2 == "GL") {
				PlayerPrefs.SetInt("grenades", leftsideAmmos);
			}
			else if(strWeapon2 == "RL") {
				PlayerPrefs.SetInt("rockets",leftsideAmmos);
			}
			else if(strWeapon2 == "ML") {
				PlayerPrefs.SetInt("missiles",leftsideAmmos);
			}
		}
		else {
			tmLeftAmmos1.text = trPlayerTruck.FindChild("Weapon_Primary").GetComponent<MachineGun>().bulletsLeft.ToString();
			rightsideAmmos = int.Parse(tmLeftAmmos1.text);
			CheckReload();
			if(strWeapon1 == "MG" || strWeapon1 == "TG" || strWeapon1 == "SG") {
				PlayerPrefs.SetInt("bullets", rightsideAmmos);
			}
		}
	}
	/// <summary>
	/// Refreshes primary ammo after bullets are added. If the count is back above the threshold and
	/// the reload button is at its shown position, it slides away to x = 50.
	/// </summary>
	private void BulletCounterRight() {
		tmLeftAmmos1.text = trPlayerTruck.FindChild("Weapon_Primary").GetComponent<MachineGun>().bulletsLeft.ToString();
		rightsideAmmos = int.Parse(tmLeftAmmos1.text);
		if(rightsideAmmos > showReloadPrimaryAfter) {
			if(goReloadRight.transform.localPosition.x == -reloadPosition) {
				iTween.MoveTo(goReloadRight, iTween.Hash("x",50,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
			}
		}
		if(strWeapon1 == "MG" || strWeapon1 == "TG" || strWeapon1 == "SG") {
			PlayerPrefs.SetInt("bullets", rightsideAmmos);
		}
	}
	/// <summary>
	/// This is the secondary counterpart of BulletCounterRight. It hides the left reload button
	/// once ammo exceeds 5 and saves under "grenades", "rockets" or "missiles".
	/// </summary>
	private void BulletCounterLeft() {
		tmLeftAmmos2.text = trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().bulletsLeft.ToString();
		leftsideAmmos = int.Parse(tmLeftAmmos2.text);
		if(leftsideAmmos > showReloadSecondaryAfter) {
			if(goReloadLeft.transform.localPosition.x == reloadPosition) {
				iTween.MoveTo(goReloadLeft, iTween.Hash("x",-50,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
			}
		}
		if(strWeapon2 == "GL") {
			PlayerPrefs.SetInt("grenades", leftsideAmmos);
		}
		else if(strWeapon2 == "RL") {
			PlayerPrefs.SetInt("rockets",leftsideAmmos);
		}
		else if(strWeapon2 == "ML") {
			PlayerPrefs.SetInt("missiles",leftsideAmmos);
		}
	}
	/// <summary>
	/// Waits 0.2 seconds so the click sound can play. It resets the static carscript flags because
	/// static fields keep their values across a level load, then blocks input and loads the scene.
	/// </summary>
	IEnumerator MainMenu(){
		asbuttonclick.Play();
		yield return new WaitForSeconds(0.2f);
		carscript.isGameOver = false;
		carscript.runDistance = 0;
		isShowLoading = true;
		goLoading.SetActive(true);
		Application.LoadLevel("MainMenu");
	}
	IEnumerator Restart() {
		asbuttonclick.Play();
		yield return new WaitForSeconds(0.2f);
		carscript.isGameOver = false;
		carscript.runDistance = 0;
		isShowLoading = true;
		goLoading.SetActive(true);
		Application.LoadLevel("GamePlay");
	}
	/// <summary>
	/// Reached as the iTween oncomplete from CheckReload. It pulses the reload button of each
	/// equipped weapon type between its scale and 7, in a pingpong loop that ignores timeScale.
	/// </summary>
	private void blinkon() {
		if(strWeapon1 == "MG" || strWeapon1 == "SG" || strWeapon1 == "TG") {
			iTween.ScaleTo(goReloadRight, iTween.Hash("x",7,"y",7,"time",1,"easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"ignoretimescale", true));
		}
		if(strWeapon2 == "GL" || strWeapon2 == "RL" || strWeapon2 == "ML") {
			iTween.ScaleTo(goReloadLeft, iTween.Hash("x",7,"y",7,"time",1,"easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"ignoretimescale", true));
		}
	}
	#region process texture change and button clicks
	/// <summary>
	/// Touch-down fires weapons only during live, unpaused play. It darkens the pressed button's
	/// tint as feedback, and processButtonsUp restores a lighter tint.
	/// </summary>
	public void processButtonsDown(ObserverTouch source) {
		string obj = source.TouchCollider.name;
		if(carscript.isGameOver) { return; }
		if(carscript.blnPause) { return; }
		if(isShowLoading) { return; }
		if(source.TouchCollider.gameObject.GetComponent<Renderer>() != null) {
			source.TouchCollider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.66f,0.66f,0.66f,0.352f));            
		}
		switch(obj) {
			case "btnGrenadeLeft":
			case "btnRocketLeft":
			case "btnBulletLeft":
			case "btnMissileLeft":	
			// The reload voice plays when ammo is strictly below the threshold, while CheckReload
			// uses "at or below".
			if(leftsideAmmos < showReloadSecondaryAfter) {
				auReloadVoice.Play();
			}
			btnLeftClicked = true;
			Start_Machinegun_Left();
			break;
			case "btnBulletRight":
			if(rightsideAmmos < showReloadPrimaryAfter) {
				auReloadVoice.Play();
			}
			btnLeftClicked = false;
			Start_Machinegun_Right();
			break;
		}
	}
	/// <summary>
	/// Handles releases in stages, and the order sets what works in each state. Game-over buttons
	/// work even after game over. The pause menu works until game over. Popup buttons work while
	/// paused. Gameplay buttons work only when not paused.
	/// </summary>
	public void processButtonsUp(ObserverTouch source) {
		if(isShowLoading) { return; }
		string obj = source.TouchCollider.name;
		if(source.TouchCollider.gameObject.GetComponent<Renderer>() != null) {
			source.TouchCollider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.51f,0.51f,0.51f,0.352f));            
		}
		switch(obj) {
			case "btnMainMenuGameOver":
			StartCoroutine("MainMenu");
			break;
			case "btnRestartGameOver":
			StartCoroutine("Restart");
			break;
		}
		if(carscript.isGameOver) { return; }
		switch(obj) {
			case "btnResume":
			doResume();
			asbuttonclick.Play();
			goPopupbg.GetComponent<Renderer>().enabled = false;
			iTween.MoveTo(goPopupPause, iTween.Hash("y",50,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));		
			break;
			case "btnMainMenu":
			doResume();
			StartCoroutine("MainMenu");
			break;
			case "btnRestart":
			doResume();
			StartCoroutine("Restart");			
			break;
		}
		// Only buttons tagged as clickable play the click sound here.
		if(source.TouchCollider.tag == "tagButtonClickable") {
			asbuttonclick.Play();
		}
		switch(obj) {
			//popup menus related buttons
			case "btnClose_rockets":
			closePopup(goPopuprockets);
			break;
			case "btnClose_missiles":
			closePopup(goPopupmissiles);
			break;
			case "btnClose_bullets":
			closePopup(goPopupbullets);
			break;
			// Each pack button passes the amount, ammo key, its popup and the price. For example,
			// btn200_rockets gives 25 rockets for 200.
			case "btn100_bullets":
			OpenPopupAmmo(40,"bullets",goPopupbullets,100);
			break;
			case "btn200_bullets":
			OpenPopupAmmo(100,"bullets",goPopupbullets,200);
			break;
			case "btn400_bullets":
			OpenPopupAmmo(220,"bullets",goPopupbullets,400);
			break;
			case "btn500_bullets":
			OpenPopupAmmo(300,"bullets",goPopupbullets,500);
			break;

			case "btn100_rockets":
			OpenPopupAmmo(10,"rockets",goPopuprockets,100);
			break;
			case "btn200_rockets":
			OpenPopupAmmo(25,"rockets",goPopuprockets,200);
			break;
			case "btn400_rockets":
			OpenPopupAmmo(60,"rockets",goPopuprockets,400);
			break;
			case "btn500_rockets":
			OpenPopupAmmo(80,"rockets",goPopuprockets,500);
			break;
			case "btn100_missiles":
			OpenPopupAmmo(5,"missiles",goPopupmissiles,100);
			break;
			case "btn200_missiles":
			OpenPopupAmmo(15,"missiles",goPopupmissiles,200);
			break;
			case "btn400_missiles":
			OpenPopupAmmo(40,"missiles",goPopupmissiles,400);
			break;
			case "btn500_missiles":
			OpenPopupAmmo(60,"missiles",goPopupmissiles,500);
			break;
			// Applies the purchase that OpenPopupAmmo stored, then closes the confirmation and
			// resumes.
			case "btnOk":
			doneOk();
			closePopup(goPopupInApp);			
			break;
			case "btnCancel":
			closePopup(goPopupInApp);
			break;
			case "btnSaveMeCancel":
			SavemeNo();
			break;
			case "btnSaveMeOk":
			SavemeYes();
			break;
			// Each help OK button saves its PlayerPrefs flag and resumes through closePopup.
			case "btnHollowOK":
			closePopup(goPopupHollow);
			PlayerPrefs.SetInt("showhollowhelp",1);
			break;
			case "btnLifeOK":
			PlayerPrefs.SetInt("showlifehelp",1);
			closePopup(goPopupLife);
			break;
			case "btnTornadoOK":
			PlayerPrefs.SetInt("showtornadohelp",1);
			closePopup(goPopupTornado);
			break;
		}
		if (carscript.blnPause) { return; }
		
		switch(obj) {
			case "btnGrenadeLeft":
			case "btnRocketLeft":
			case "btnBulletLeft":
			case "btnMissileLeft":
			// Fire buttons act on touch-down only, so their release does nothing here.
			case "btnBulletRight":
			break;
			case "btnPause":
			CommonFunctions.showUnityAd();
				asbuttonclick.Play();
				goPopupbg.GetComponent<Renderer>().enabled = true;
				// doPause runs as the oncomplete callback, so the pause popup finishes sliding in
				// before time stops.
				iTween.MoveTo(goPopupPause, iTween.Hash("y",9,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "doPause", "oncompletetarget",gameObject, "ignoretimescale", true));	
			break;
			
			case "btnAddLeftAmmo":
			// The cash may have gone below reloadCost since the button was offered.
			if(PlayerPrefs.GetInt("totalcash") < reloadCost) { break; }
			auReload.Play();
				// Missiles and rockets reload 15 at a time. For any other secondary,
				// purchasedAmmoNumbers keeps whatever value it last held.
				if(trMissileLeft.gameObject.active) {
					purchasedAmmoNumbers = 15;
				}
				if(trRocketLeft.gameObject.active) {
					purchasedAmmoNumbers = 15;
				}
				// Charges the reload and hides both reload buttons, even if only one was shown.
				showCashMinusEffect(reloadCost);
				iTween.MoveTo(goReloadLeft, iTween.Hash("x",-50,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
				iTween.MoveTo(goReloadRight, iTween.Hash("x",50,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
				if(goReloadLeft.transform.GetChild(0).GetComponent<iTween>())
					goReloadLeft.transform.GetChild(0).GetComponent<iTween>().isRunning = false;
				if(goReloadRight.transform.GetChild(0).GetComponent<iTween>())
					goReloadRight.transform.GetChild(0).GetComponent<iTween>().isRunning = false;
				
				// AddBullets goes to the weapon's MachineGun, and BulletCounterLeft then reads the
				// new total back from it.
				trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().SendMessage("AddBullets",purchasedAmmoNumbers);
				BulletCounterLeft();
			break;
			case "btnAddRightAmmo":
				if(PlayerPrefs.GetInt("totalcash") < reloadCost) { break; }
				auReload.Play();
				// A primary reload adds 50 bullets for reloadCost.
				purchasedAmmoNumbers = 50;
				showCashMinusEffect(reloadCost);
				iTween.MoveTo(goReloadLeft, iTween.Hash("x",-50,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
				iTween.MoveTo(goReloadRight, iTween.Hash("x",50,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
				if(goReloadLeft.transform.GetChild(0).GetComponent<iTween>())
					goReloadLeft.transform.GetChild(0).GetComponent<iTween>().isRunning = false;
				if(goReloadRight.transform.GetChild(0).GetComponent<iTween>())
					goReloadRight.transform.GetChild(0).GetComponent<iTween>().isRunning = false;
				trPlayerTruck.FindChild("Weapon_Primary").GetComponent<MachineGun>().SendMessage("AddBullets",purchasedAmmoNumbers);
				BulletCounterRight();
			break;
			case "btnNOS":
				// NOS starts only if cash covers nosCost, and its price is deducted only in that
				// case.
				if(PlayerPrefs.GetInt("totalcash") >= nosCost) {
					objCarScript.startNOSPower();
					showCashMinusEffect(nosCost);
				}
			break;
		}
	}
	#endregion
	
	/// <summary>
	/// Subtracts from the saved cash with no floor, so each caller checks the balance first. It
	/// also shows a floating "-$" label that rises and fades over one second. hidecashminus then
	/// hides and repositions it.
	/// </summary>
	private void showCashMinusEffect(int cash) {
		PlayerPrefs.SetInt("totalcash", PlayerPrefs.GetInt("totalcash") - cash);
		tmCashMinusDisplay.gameObject.SetActive(true);
		tmCashMinusDisplay.text = "-$" + cash.ToString();
		iTween.PunchScale(tmCash.gameObject, iTween.Hash("x", 0.04f, "y",0.11f, "time",0.5f, "easetype", iTween.EaseType.linear));
		tmCashMinusDisplay.GetComponent<Renderer>().material.color = new Color(1,0.855f,0.211f,1.0f);
		iTween.MoveTo(tmCashMinusDisplay.gameObject, iTween.Hash("y",-2,"time",1, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true,"oncomplete","hidecashminus","oncompletetarget",gameObject));
		iTween.FadeTo(tmCashMinusDisplay.gameObject, iTween.Hash("alpha",0,"time",1, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
	}
	/// <summary>
	/// Setting timeScale to 0 stops scaled timers and physics. Audio is muted only when the
	/// GameSound setting is 1, and doResume mirrors this exactly.
	/// </summary>
	private void doPause() {
		Time.timeScale = 0;
		carscript.blnPause = true;
		if(PlayerPrefs.GetInt("GameSound") == 1) {
			AudioListener.volume = 0;
		}
	}
	private void doResume() {
		Time.timeScale = 1;
		carscript.blnPause = false;
		if(PlayerPrefs.GetInt("GameSound") == 1) {
			AudioListener.volume = 1;
		}
	}
	/// <summary>
	/// Returns the label to its start position so the next cash effect begins in the same place.
	/// </summary>
	private void hidecashminus() {
		tmCashMinusDisplay.gameObject.SetActive(false);
		tmCashMinusDisplay.transform.localPosition = new Vector3(0,-0.34f,-0.2f);
	}
	//--- help popups
	public void showHelp(string power) {
		// Pauses and slides in the help popup for "hollow", "life" or "tornado". Any other value
		// pauses without showing a popup.
		doPause();
		if(power == "hollow") {
			iTween.MoveTo(goPopupHollow, iTween.Hash("x",0,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));					
		}
		else if(power == "life") {
			iTween.MoveTo(goPopupLife, iTween.Hash("x",0,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));					
		}
		else if(power == "tornado") {
			iTween.MoveTo(goPopupTornado, iTween.Hash("x",0,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));					
		}
	}
	/// <summary>
	/// Slides in a reload button for each equipped weapon type whose ammo is at or below its
	/// threshold while cash covers reloadCost. For example, 20 bullets with 60 cash shows the right
	/// button, while 21 bullets does not.
	/// </summary>
	private void CheckReload() {
		if(strWeapon1 == "MG" || strWeapon1 == "SG" || strWeapon1 == "TG") {
			if(rightsideAmmos <= showReloadPrimaryAfter && PlayerPrefs.GetInt("totalcash") >= reloadCost) {
				iTween.MoveTo(goReloadRight, iTween.Hash("x",-reloadPosition,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete","blinkon","oncompletetarget",gameObject, "ignoretimescale", true));									
			}
		}
		if(strWeapon2 == "GL" || strWeapon2 == "RL" || strWeapon2 == "ML") {
			if(leftsideAmmos <= showReloadSecondaryAfter && PlayerPrefs.GetInt("totalcash") >= reloadCost) {
				iTween.MoveTo(goReloadLeft, iTween.Hash("x",reloadPosition,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete","blinkon","oncompletetarget",gameObject, "ignoretimescale", true));				
			}
		}
	}
	// -- buy ammo
	private void doneCancel() {

	}
	/// <summary>
	/// Completes a confirmed pack purchase. Cash is taken from the copy saved in OpenPopupAmmo, so
	/// 2000 cash minus a 400 pack saves 1600. The BulletCounter call then overwrites the ammo field
	/// with the weapon's own count.
	/// </summary>
	private void doneOk() {
		switch(purchasedAmmoname) {
			case "bullets":
				rightsideAmmos += purchasedAmmoNumbers;
				totalcash -= purchasedCashValue;
				PlayerPrefs.SetInt("totalcash", totalcash);
				trPlayerTruck.FindChild("Weapon_Primary").GetComponent<MachineGun>().SendMessage("AddBullets",purchasedAmmoNumbers);
				BulletCounterRight();
			break;
			case "grenades":
				leftsideAmmos += purchasedAmmoNumbers;
				totalcash -= purchasedCashValue;
				PlayerPrefs.SetInt("totalcash", totalcash);
				trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().SendMessage("AddBullets",purchasedAmmoNumbers);
				BulletCounterLeft();
			break;
			case "missiles":
				leftsideAmmos += purchasedAmmoNumbers;
				totalcash -= purchasedCashValue;
				PlayerPrefs.SetInt("totalcash", totalcash);
				trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().SendMessage("AddBullets",purchasedAmmoNumbers);
				BulletCounterLeft();
			break;
			case "rockets":
				leftsideAmmos += purchasedAmmoNumbers;
				totalcash -= purchasedCashValue;
				PlayerPrefs.SetInt("totalcash", totalcash);
				trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().SendMessage("AddBullets",purchasedAmmoNumbers);
				BulletCounterLeft();				
			break;
		}
		tmCash.text = PlayerPrefs.GetInt("totalcash").ToString();
	}
	/// <summary>
	/// The pending purchase, written by OpenPopupAmmo and read by doneOk. purchasedAmmoNumbers is
	/// also set by the in-play reload buttons.
	/// </summary>
	private string purchasedAmmoname;
	private int purchasedAmmoNumbers;
	private int purchasedCashValue = 0;
	/// <summary>
	/// Slides the pack menu away and records the pending purchase. It then shows either the
	/// confirmation with amount and price, or the not-enough-cash message.
	/// </summary>
	private void OpenPopupAmmo(int ammoNumbers, string ammoName, GameObject goPopup,int deductCash) {
		iTween.MoveTo(goPopup, iTween.Hash("x",100,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		totalcash = PlayerPrefs.GetInt("totalcash");
		purchasedAmmoname = ammoName;
		purchasedAmmoNumbers = ammoNumbers;
		purchasedCashValue = deductCash;
		tmInAppTitle.text = "Purchase Ammo";
		if(totalcash >= deductCash) {
			iTween.MoveTo(goPopupInApp, iTween.Hash("x",0f,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));			
			tmInAppMsg.text = "You are going to purchase\n\n "+ammoName.ToUpper() + " - " + ammoNumbers + "\n\n with " + deductCash + " cash";
		}
		else {
			tmMessage.text = "Ooops!!!\n\nYou don't have\n\nenough cash";
			iTween.MoveTo(goSocialPopup, iTween.Hash("x",0f,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));			
		}
	}
	/// <summary>
	/// Resumes time, hides the backdrop and slides the popup out. It re-checks reload offers
	/// because purchases or cash changes may have altered them.
	/// </summary>
	private void closePopup(GameObject goPopup) {
		doResume();
		goPopupbg.GetComponent<Renderer>().enabled = false;
		iTween.MoveTo(goPopup, iTween.Hash("x",100,"time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		CheckReload();
	}
}
