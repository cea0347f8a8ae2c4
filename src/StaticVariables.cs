/*
 * Shared game state: plain statics reset with the app, while unlocked levels, selected car, coins,
 * unlocked cars and sound setting are stored in PlayerPrefs under fixed keys.
 */
using UnityEngine;
using System.Collections.Generic;

public static class StaticVariables
{
	public static string sSceneToBeLoaded = "ControlTest";
	/// <summary>
	/// GamePlay lets trigger and chain-break events end the level; CarController sets None once one
	/// has.
	/// </summary>
	public static eGAMESTATE mGameState = eGAMESTATE.GamePlay;
	public static int iSelectedLevel = 1;
	public static int iTotalLevels = 15;
	public static int iUnlockedLevels {
		 get { 
			// Defaults apply when the key is absent: 1 unlocked level, car 1, 100 coins, sound 1.
			return PlayerPrefs.GetInt (strUnlockedLevels, 1); 
		} 
		 set { 
			 PlayerPrefs.SetInt (strUnlockedLevels, value); 
		 } 
	}

	public static int iSelectedCar {
		get { 
			return PlayerPrefs.GetInt (strSelectedCar, 1); 
		} 
		set { 
			PlayerPrefs.SetInt (strSelectedCar, value); 
		} 
	}
	public static int iTotalCoins {
		get { 
			return PlayerPrefs.GetInt (strCoinCount, 100); 
		} 
		set { 
			PlayerPrefs.SetInt (strCoinCount, value); 
		} 
	}
	public static string strUnlockedCars {
		get { 
			return PlayerPrefs.GetString (strCarsUnlocked, "1000000"); 
		} 
		set { 
			PlayerPrefs.SetString (strCarsUnlocked, value); 
		} 
	}
	public static int iSoundStatus {
		get { 
			return PlayerPrefs.GetInt (str_SoundStatus, 1); 
		} 
		set { 
			PlayerPrefs.SetInt (str_SoundStatus, value); 
		} 
	}

	/// <summary>
	/// The properties above read these keys on each access, so values persist across sessions.
	/// </summary>
	private static string strCarsUnlocked = "CC_CarsUnlocked";
	private static string str_SoundStatus = "CC_Sound";
	private static string strUnlockedLevels = "CC_UnlockedLevels";
	private static string strSelectedCar = "CC_SelectedCar";
	private static string strCoinCount = "CC_CoinCount";

	public static bool b_isShowLevelSelection = false;
	public static bool b_isShowCharacterSelection = false;
	public static bool b_isShowTutorial = false;

	public static int iCoin_Free = 500;
	public static int iCoin_ShopVideo = 1000;
	public static int iCoin_Shop1 = 5000;
	public static int iCoin_Shop2 = 12500;
	public static int iCoin_Shop3 = 35000;
	public static int iCoin_Shop4 = 65000;
	public static int iCoin_Shop5 = 110500;

	/// <summary>
	/// Set outside this class and read by AI cars on levels 1 and 2 for moving and braking.
	/// </summary>
	public static bool b_IsMove = false;
	public static bool b_IsBrake = false;

	/// <summary>
	/// The two lists split levels 1 to 15 between them with no overlap, matching iTotalLevels.
	/// </summary>
	public static List<int>SnowLevelsArray= new List<int>(){ 2, 3, 6, 8, 9, 12, 14 };
	public static List<int>DesertLevelsArray = new List<int>(){ 1, 4, 5, 7, 10, 11, 13, 15 };

}
