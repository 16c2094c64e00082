/*
 * Static helpers shared across the game. A built-in string table holds each player truck's name,
 * resistance, lock state, unlock value, ammo counts and weapon codes. Values saved to PlayerPrefs
 * take precedence over it and persist between sessions. The class also parses level numbers from
 * names, shows a loading object, and drives Unity Ads and AdMob banners, mostly only on Android.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class CommonFunctions : MonoBehaviour 
{
	public static int totalPlayerTrucks = 4;
	public static string HighScoresId = "YOUR_LEADERBOARD_ID";
	private static string AdMobId = "YOUR_ADMOB_AD_UNIT_ID";
	private static string UnityAdId = "YOUR_UNITY_ADS_GAME_ID";

	/// <summary>
	/// Keys are "playertruck_" plus the truck index 0 to 3 plus a field name. All values are
	/// strings, including numbers and "yes"/"no" flags.
	/// </summary>
	static private Dictionary<string, string> gameDictionary = new Dictionary<string, string>()
	{
		{ "playertruck_0name"			, "SU100" 				},
		{ "playertruck_0resistance"		, "3" 					},
		{ "playertruck_0locked"			, "no" 					},
		{ "playertruck_0unlockvalue"	, "0" 					},
		{ "playertruck_0ammos1"			, "100" 				},
		{ "playertruck_0ammos2"			, "20" 					},
		{ "playertruck_0weapon1"		, "RCMG013" 			},
		{ "playertruck_0weapon2"		, "null" 				},

		{ "playertruck_1name"			, "Stug III" 			},
		{ "playertruck_1resistance"		, "5"					},
		{ "playertruck_1locked"			, "yes" 				},
		{ "playertruck_1unlockvalue"	, "2000" 				},
		{ "playertruck_1ammos1"			, "100" 				},
		{ "playertruck_1ammos2"			, "30" 					},
		{ "playertruck_1weapon1"		, "RCMG013" 			},
		{ "playertruck_1weapon2"		, "null" 				},

		{ "playertruck_2name"			, "Panther"			 	},
		{ "playertruck_2resistance"		, "7"					},
		{ "playertruck_2locked"			, "yes" 				},
		{ "playertruck_2unlockvalue"	, "5000" 				},
		{ "playertruck_2ammos1"			, "100" 				},
		{ "playertruck_2ammos2"			, "20" 					},
		{ "playertruck_2weapon1"		, "RHMG014" 			},
		{ "playertruck_2weapon2"		, "RKRL015" 			},

		{ "playertruck_3name"			, "KV1" 				},
		{ "playertruck_3resistance"		, "10"					},
		{ "playertruck_3locked"			, "yes" 				},
		{ "playertruck_3unlockvalue"	, "10000" 				},
		{ "playertruck_3ammos1"			, "100" 				},
		{ "playertruck_3ammos2"			, "20" 					},
		{ "playertruck_3weapon1"		, "RKMG015" 			},
		{ "playertruck_3weapon2"		, "RKML014" 			}
	};

	static private System.Action<ShowResult> js;

	static public int getLevelNumber(string levelName, int len)
	{
		// Drops the first len characters and parses the rest, so ("Level12", 5) returns 12.
		// int.Parse throws if the remainder is not a whole number.
		return int.Parse(levelName.Substring(len));
	}

	static public string getGameDictionaryData(string key)
	{
		// A value saved by changeGameDictionary wins. A missing key throws KeyNotFoundException.
		if(PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetString(key);
		return gameDictionary[key];
	}

	static public void changeGameDictionary(string key, string val)
	{
		// Remove followed by Add either replaces an existing key or inserts a new one without
		// throwing.
		gameDictionary.Remove(key);
		gameDictionary.Add(key, val);
		
		// Saving to PlayerPrefs lets getGameDictionaryData return this value in later sessions,
		// after the static table has been rebuilt from its defaults.
		PlayerPrefs.SetString(key, val);
	}	

	static public void ShowLoading(GameObject goLoading, GameObject goToHide)
	{
		goLoading.SetActive(true);
		goLoading.GetComponent<Renderer>().enabled = true;
		// A null or destroyed goToHide counts as false here, so nothing is hidden.
		if(goToHide)
			goToHide.SetActive(false);
	}

	static public void initAds()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Advertisement.isSupported)
			{
				// The second argument is Unity Ads' test-mode flag, passed as false.
				Advertisement.Initialize(UnityAdId, false);
			}
			else
			{
				Debug.Log("Platform not supported");
			}
		}
	}

	static public void showBannerAds()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AdMobAndroid.createBanner(AdMobId, AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
		}
	}

	static public void showUnityAd()
	{
		// Nothing is shown if an ad has not finished loading. A null placement shows the default
		// placement, and the callback only logs the result.
		if (Advertisement.IsReady())
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = result =>
			{
				Debug.Log(result.ToString());
			};
			Advertisement.Show(null, options);
		}
	}
}
