/*
 * Runs the main menu. At startup it sets up ads and Google Play Games sign-in, restores the saved
 * sound setting and starts background music. It then routes touches on the listed colliders to
 * button actions chosen by collider name. Touch-down plays a click and darkens the button, and
 * touch-up restores the tint and performs the action unless a popup flag blocks it. The sound
 * choice is kept in PlayerPrefs under "GameSound" as 1 or 0, and it is mirrored in
 * AudioListener.volume and in the speaker button's material.
 */
using UnityEngine;
using System.Collections;

public class MainMenuUI : MonoBehaviour {
	/// <summary>
	/// The last member, length, is not a sound. Its integer value gives the array size for the
	/// three real entries.
	/// </summary>
	public enum sounds { bg, buttonclick, swipe, length}; 
	public ObserverCollider[] allColliders;
	public Camera camMain;

	int levelno;
	AudioSource[] arrSounds;
    bool blnSound;
    public GameObject goLoading;
    public GameObject objSound;
    public Material soundOn;
    public Material soundOff;
    public TextMesh tmHighScore;

    Transform trbtnOk, trbtnCancel;
    private float xPos=10, btnWidth=80;
    private int totalTrucks = 3;
    bool isSessionValid, isLoggedIn, isFacebookClicked, blnpopup;

    void Awake()
	{
        CommonFunctions.initAds ();

        // Resets game speed to normal, so time-scaled animation and WaitForSeconds run in the
        // menu.
        Time.timeScale = 1f;

        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        // Makes Play Games the active Social platform. The leaderboard button's cast of
        // Social.Active depends on this.
        GooglePlayGames.PlayGamesPlatform.Activate();
        Screen.autorotateToPortrait = false; Screen.autorotateToPortraitUpsideDown = false;
        // Seeds a starting balance of 500 only on the first run. Later saved values are left
        // alone.
        if (!PlayerPrefs.HasKey("totalcash"))
            PlayerPrefs.SetInt("totalcash", 500);
	}

	void Start()
	{
        // Sign-in is asynchronous, and the callback only logs the result.
        Social.localUser.Authenticate
            ((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Authentication successful");
                    string userInfo = "Username: " + Social.localUser.userName +
                                "\nUser ID: " + Social.localUser.id +
                                "\nIsUnderage: " + Social.localUser.underage;
                    Debug.Log(userInfo);
                }
                else
                {
                    Debug.Log("Authentication failed");
                }
            });
        CommonFunctions.showBannerAds();
        // Shows the saved float to two decimals. With no saved value, GetFloat returns 0 and
        // "0.00" is shown.
        tmHighScore.text = PlayerPrefs.GetFloat("highscore").ToString("f2");
		arrSounds = new AudioSource[(int)sounds.length];
		arrSounds[(int)sounds.bg] = GameObject.Find("bgmusic").GetComponent<AudioSource>();
		arrSounds[(int)sounds.buttonclick] = GameObject.Find("sounds/buttonclick").GetComponent<AudioSource>();		
		arrSounds[(int)sounds.swipe] = GameObject.Find("sounds/swipe").GetComponent<AudioSource>();

		arrSounds[(int)sounds.bg].Play();
		// Keeps the music object alive across scene loads, so music continues into the next scene.
		DontDestroyOnLoad(GameObject.Find("bgmusic"));
		foreach(ObserverCollider collider in allColliders) 
		{
			collider.TouchDown += processButtonsDown;
			collider.TouchUp += processButtonsUp;
		}
		
		if (!PlayerPrefs.HasKey("GameSound"))
			PlayerPrefs.SetInt("GameSound", 1);
		// A missing key was just defaulted to 1, so sound is on unless the player turned it off.
		blnSound = (PlayerPrefs.GetInt("GameSound") == 1)?true:false;
		if(blnSound){
            objSound.GetComponent<Renderer>().material = soundOn;
            AudioListener.volume = 1;
		}else{
            objSound.GetComponent<Renderer>().material = soundOff;
            AudioListener.volume = 0;
        }
	}
	
	void EnableAllCollider(bool isEnable)
	{
		foreach(ObserverCollider collider in allColliders) {
            // These two close buttons are never disabled, so a popup can still be dismissed while
            // everything else is off.
            if (collider.name == "btnCreditClose" || collider.name == "btnSocialOk") continue;
            collider.transform.GetComponent<Collider>().enabled = isEnable;
		}
	}

	public void processButtonsDown(ObserverTouch source) {
		// The tint is applied before the popup check, so a pressed button still looks pressed
		// while a popup blocks its action.
		if(source.TouchCollider.gameObject.GetComponent<Renderer>() != null)
			source.TouchCollider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.66f, 0.66f, 0.66f, 1f));

		if(blnpopup)
			return;
        arrSounds[(int)sounds.buttonclick].Play();
	}

	public void processButtonsUp(ObserverTouch source) {
		string name = source.TouchCollider.name;	
		if(source.TouchCollider.gameObject.GetComponent<Renderer>() != null)
			source.TouchCollider.gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.51f, 0.51f, 0.51f, 1f));

		if(blnpopup)
			return;

		// Actions are chosen by the touched collider's GameObject name. Names with no case do
		// nothing.
		switch(name) {
		case "btnSound":
			if(blnSound)
			{
				blnSound = false;
                AudioListener.volume = 0;
				PlayerPrefs.SetInt("GameSound", 0);
                objSound.GetComponent<Renderer>().material = soundOff;
			}
			else
			{
				blnSound = true;
                AudioListener.volume = 1;
				PlayerPrefs.SetInt("GameSound", 1);
                objSound.GetComponent<Renderer>().material = soundOn;
			}	
			break;
		case "btnLeaderboard":
                ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(CommonFunctions.HighScoresId);
			break;
        case "btnPlay":
                  
                // The loading overlay is shown before the synchronous scene load.
                goLoading.SetActive(true);
                Application.LoadLevel("TruckSelection");
            break;
        case "btnRate":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
                break;
        case "btnpravicy":
            Application.OpenURL("http://www.studio.example/privacypolicy.html");
            break;
		}
	}

    /// <summary>
    /// Same as the play button, but it waits 0.1 s first.
    /// </summary>
    IEnumerator GoTruckSelection(){
		yield return new WaitForSeconds(0.1f);

        goLoading.SetActive(true);

        Application.LoadLevel("TruckSelection");
    }

	void Update()
	{
        
		if (Input.GetKey (KeyCode.Escape)) {
            
            Application.Quit();
		}
		
		// Runs only while the click sound is idle. If sound is off but the saved setting says on,
		// it mutes and saves 0.
		if(!arrSounds[(int)sounds.buttonclick].isPlaying)
		if (!blnSound && PlayerPrefs.GetInt("GameSound") == 1) {
			AudioListener.volume = 0;
			PlayerPrefs.SetInt("GameSound", 0);
		}
	}
}
