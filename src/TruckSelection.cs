/*
 * Runs the truck selection screen. Each truck drop is animated with iTween and ends in done, which
 * clears isAnimating, plays the landing effect and sound, and shows that truck's name and stats.
 * Next and Prev wrap the index, hide the old truck and drop in the new one. Go loads the game for
 * an unlocked truck, but for a locked truck it opens a purchase popup that disables the other
 * buttons until OK or Cancel slides it away. Taps are ignored while a truck is dropping or a scene
 * is loading.
 */
using UnityEngine;

public class TruckSelection : MonoBehaviour {

	/// <summary>
	/// length is not a sound but the entry count used to size arrSounds; only buttonclick is
	/// filled.
	/// </summary>
	private enum sounds {
		buttonclick,
		truckfall,
		length
	};
	public ObserverCollider[] allColliders;
		
	private AudioSource[] arrSounds;
	
	int i;
	
	public TextMesh tmTotalCash;
		
	public TextMesh tmTankName;	
	public TextMesh tmTankName1;
	
	private Camera camGUI;
	private GameObject goPopupbg;
	private int totalCashValue;
	
	public GameObject objRocket;	
	public GameObject objDetails;
	public GameObject goLoading;
	public GameObject goInAppPopup;
	public GameObject goLoadingText;
	public GameObject goTapPlay;
	
	public GameObject[] objTanks;
	public GameObject[] objTanksLife;
	public GameObject[] objTanksWeapon;
	public GameObject[] objTankMessages;	
	
	/// <summary>
	/// selectedTank is the truck on show. During a switch, currentTank holds the previous index so
	/// its model and stats can be hidden.
	/// </summary>
	int selectedTank;	
	int currentTank;
	
	public AudioSource auRocket;	
	public AudioSource auTankFall;
	
	
	bool isAnimating;
	bool isLoading;

	TextMesh tmInAppTitle;		
	TextMesh tmInAppMsg;

	bool isEnoughCash;
	int purchaseTruckUnlockedValue;
	
	string strWeapon1;		
	string strWeapon2;
	
	int ammo1;	
	int ammo2;	
	int totalbullets;	
	int totalmissiles;	
	int totalrockets;
	void Awake () {		

		CommonFunctions.showUnityAd();

		isLoading = false;

		selectedTank = PlayerPrefs.GetInt("selectedtank");

		objTanks[selectedTank].SetActive(true);
		// The drop's oncomplete calls done on this object, which is what shows the first truck's
		// details.
		iTween.MoveTo(objTanks[selectedTank], iTween.Hash("y", -19f , "time", 0.25f, "easetype", iTween.EaseType.linear, "oncomplete", "done", "oncompletetarget", gameObject));
						

	}
	// Use this for initialization
	void Start () {
		
		goPopupbg = GameObject.Find("Popup/_transperantBg");
		
		tmInAppMsg = goInAppPopup.transform.FindChild("msg").GetComponent<TextMesh>();
		tmInAppTitle = goInAppPopup.transform.FindChild("title").GetComponent<TextMesh>();
				
		arrSounds = new AudioSource[(int)sounds.length];
		arrSounds[(int)sounds.buttonclick] = GameObject.Find("sounds/buttonclick").GetComponent<AudioSource>();
	

		foreach(ObserverCollider item in allColliders){ 
			item.TouchDown +=new ObserverColliderTouchEventHandler(processButtonsDown);			
			item.TouchUp +=new ObserverColliderTouchEventHandler(processButtonsUp);
		}
		
		// Shows the saved cash, which OpenPopupTruckUnlock checks a price against.
		totalCashValue = PlayerPrefs.GetInt("totalcash");
		tmTotalCash.text = totalCashValue.ToString();
	}
	
	public void processButtonsDown(ObserverTouch source) {			
		
		string strBtnName = source.TouchCollider.name;
		
		if(isAnimating || isLoading){return;}
		
		if(source.TouchCollider.gameObject.GetComponent<Renderer>() != null)
		source.TouchCollider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.66f, 0.66f, 0.66f, 1));
		
		arrSounds[(int)sounds.buttonclick].Play();
		
		// OK and Cancel act on press rather than release, and processButtonsUp returns early for
		// them. Both slide the popup away, and doneOk or doneCancel finishes the step when the
		// move ends.
		if(strBtnName.Equals("btnOk")){	
			
			arrSounds[(int)sounds.buttonclick].Play();					
			
			iTween.MoveTo(goInAppPopup, iTween.Hash("x", 100f, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "doneOk", "oncompletetarget", gameObject));

		}
		else if(strBtnName.Equals("btnCancel")){
			arrSounds[(int)sounds.buttonclick].Play();			
			iTween.MoveTo(goInAppPopup, iTween.Hash("x", 100f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "doneCancel", "oncompletetarget", gameObject));
		}		
	
	}
   
	public void processButtonsUp(ObserverTouch source) {
		
		string strBtnName = source.TouchCollider.name; 
		
		if(isAnimating || isLoading){return;}		
		
		if(source.TouchCollider.gameObject.GetComponent<Renderer>() != null)		
		source.TouchCollider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.51f, 0.51f, 0.51f, 1));
		
		if(source.TouchCollider.name.Equals("btnOk") || source.TouchCollider.name.Equals("btnCancel")) { return; }
		switch(strBtnName) {
			
			case "btnBack":			
				Destroy(GameObject.Find("bgmusic"));
				gotoScene("MainMenu");
				break;
			
			case "btnGo":			
			
				// A locked truck opens the purchase popup instead of starting.
				if(CommonFunctions.getGameDictionaryData("playertruck_" + selectedTank + "locked") == "yes") {
					OpenPopupTruckUnlock(int.Parse(CommonFunctions.getGameDictionaryData("playertruck_" + selectedTank + "unlockvalue")));
					break;
				}
				PlayerPrefs.SetInt("selectedtank", selectedTank);
				Destroy(GameObject.Find("bgmusic"));
				gotoScene("loading");
				
				break;
				
			case "btnNext":					
				currentTank = selectedTank;
				// Selection wraps around: with 4 trucks, Next from index 3 goes to 0 and Prev from
				// 0 goes to 3.
				if(selectedTank < CommonFunctions.totalPlayerTrucks - 1) {
					selectedTank++;
				}
				else {
					selectedTank = 0;
				}
					NextPrevTanks();
				break;
				
			case "btnPrev":					
				currentTank = selectedTank;
				if(selectedTank > 0) {				
					selectedTank--;
				}
				else {
					selectedTank = CommonFunctions.totalPlayerTrucks - 1;
				}
					NextPrevTanks();
				break;
		}
	}
	
	void done() {
		// Taps are accepted again once the new truck has dropped in.
		isAnimating = false;
		
		Instantiate(Resources.Load("Prefabs/Effects/cylinder/TruckChangeEffect"), new Vector3(0, -19.35f, 29.8f), Quaternion.identity);
		auTankFall.Play();
		showTankDetails(selectedTank, true, true);				
	}
	
		/// <summary>
		/// Setting isAnimating blocks taps until done runs. The name and the details panel slide
		/// out, the previous truck is reset to y 9 and hidden, and the new one drops to y −19.
		/// </summary>
		void NextPrevTanks() {
		
		isAnimating = true;
		
		iTween.MoveTo(tmTankName.gameObject, iTween.Hash("y", 40, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
		iTween.MoveTo(objDetails, iTween.Hash("y", -40, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
									
		objTanks[currentTank].transform.position = new Vector3(0f, 9f, 30.2f);
		objTanks[currentTank].SetActive(false);
		objTanks[selectedTank].SetActive(true);
		
		iTween.MoveTo(objTanks[selectedTank], iTween.Hash("y", -19f , "time", 0.25f, "easetype", iTween.EaseType.linear, "oncomplete", "done", "oncompletetarget", gameObject));
		
		// Hides the previous truck's life and weapon objects. The name written here is replaced by
		// done once the new truck lands.
		showTankDetails(currentTank, false, false);

	}
	
	/// <summary>
	/// Both name meshes get the same text. isShow toggles the per-truck life and weapon objects,
	/// and isShowAnim slides the name and panel back to their resting local y.
	/// </summary>
	void showTankDetails(int tankNo, bool isShow, bool isShowAnim) {
		
		tmTankName.text = CommonFunctions.getGameDictionaryData("playertruck_" + tankNo + "name");
		tmTankName1.text = CommonFunctions.getGameDictionaryData("playertruck_" + tankNo + "name");
		
				
		objTanksLife[tankNo].SetActive(isShow);					
		objTanksWeapon[tankNo].SetActive(isShow);					
		
		if(isShowAnim) {
			iTween.MoveTo(tmTankName.gameObject, iTween.Hash("y", 18.2f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
			iTween.MoveTo(objDetails, iTween.Hash("y", -14.2f, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
		}
	}
	
	/// <summary>
	/// Whether the cash covers the price is decided now and stored, together with the price, for
	/// doneOk to charge later. For example, 2000 cash against a 3000 price gives the shortfall
	/// message.
	/// </summary>
	void OpenPopupTruckUnlock(int purchaseValue) {

		arrSounds[(int)sounds.buttonclick].Play();			
		goPopupbg.GetComponent<Renderer>().enabled = true;
		iTween.MoveTo(goInAppPopup, iTween.Hash("x", 0f, "time", 0.3f, "islocal", false, "easetype", iTween.EaseType.linear));
		

		
		tmInAppTitle.text = "Purchase - Truck";
		
		if(totalCashValue >= purchaseValue) {
						
			isEnoughCash = true;			
			tmInAppMsg.text = " You are going to purchase\n\n  tank with " + purchaseValue + " cash";
		}
		else{
			
			tmInAppMsg.text = "Ooops!!!\n\nYou don't have\n\nenough cash";
			isEnoughCash = false;
		}
		purchaseTruckUnlockedValue = purchaseValue;
		DisableCollider();
	}
	
	/// <summary>
	/// OK and Cancel stay clickable so the popup can still be closed.
	/// </summary>
	void DisableCollider() {

		foreach(ObserverCollider item in allColliders){ 
			if(item.name == "btnOk" || item.name == "btnCancel")
				continue;
			item.transform.GetComponent<Collider>().enabled = false;	
		}
	}
	
	/// <summary>
	/// Skips btnOk, which DisableCollider never turned off.
	/// </summary>
	void EnableCollider() {

		foreach(ObserverCollider item in allColliders){ 
			if(item.name == "btnOk")
				continue;
			item.transform.GetComponent<Collider>().enabled = true;	
		}
	}

	// Pays for and unlocks the shown truck for good when the cash covers it.
	void doneOk() {
		if(isEnoughCash) {
			// For example, 5000 cash and a 3000 price leave 2000, which is saved and shown.
			totalCashValue -= purchaseTruckUnlockedValue;
			PlayerPrefs.SetInt("totalcash", totalCashValue);
			tmTotalCash.text = totalCashValue.ToString();
			CommonFunctions.changeGameDictionary("playertruck_" + selectedTank + "locked", "no");
		}
		doneCancel();
	}
	
	void doneCancel() {
		goPopupbg.GetComponent<Renderer>().enabled = false;
		EnableCollider();
	}

	/// <summary>
	/// isLoading blocks further taps while the loading object is shown and the scene loads.
	/// </summary>
	void gotoScene(string scenename) {
		goLoading.SetActive(true);
		isLoading = true;
		Application.LoadLevel(scenename);		
	}
}
