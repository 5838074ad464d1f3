/*
 * Holds app-wide state in static fields and, on Awake, fills them from PlayerPrefs: launch count,
 * purchases, selected key and notification flags, writing 0 for any purchase key that is missing.
 * A stored 1 counts as bought, and any other value as not bought. The object survives scene loads,
 * and on pause or quit it saves TimerTick's state and schedules notifications, cancelling them
 * again when the app resumes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AudienceNetwork;


public class GlobalVariables : MonoBehaviour {

	public static float realBannerHeight;

	private int appStartedNumber;

	public static float upperDragLimit;
	public static float lowerDragLimit;

	public static string sceneToLoad;

	void Awake()
	{
		DontDestroyOnLoad (gameObject);
		
		Debug.Log("UPPER LIIMT: " + upperDragLimit);

		// ********** COUNT APP STARTED NUMBER + 1

		upperDragLimit = 4.7f;
		
		lowerDragLimit = -10f;
		
		if(PlayerPrefs.HasKey("appStartedNumber"))
			appStartedNumber = PlayerPrefs.GetInt("appStartedNumber");
		else
			appStartedNumber = 0; // FIRST TIME OPEN THE APP


		
		// The first launch stores 1, the next 2, and so on; the notification block below relies on
		// this count.
		appStartedNumber ++;
		
		PlayerPrefs.SetInt("appStartedNumber", appStartedNumber);




		// ********** UNLOCK EXTRA CREDITS BEFORE BUY REMOVE ADS PACK

		if(PlayerPrefs.HasKey("UnlockedExtraSlots"))
			unlockedExtraSlots = PlayerPrefs.GetInt("UnlockedExtraSlots");
		else{
			// The static keeps its initializer value of 0 when the key is absent.
			PlayerPrefs.SetInt("UnlockedExtraSlots", 0);
			PlayerPrefs.Save();
		}




		// ********** REMOVE ADS OR NO

		if(PlayerPrefs.HasKey("RemoveAdsBought")){
			if(PlayerPrefs.GetInt("RemoveAdsBought") == 1){
				removeAdsBought = true;
				showZenvirixBanner = false;
			}else{
				removeAdsBought = false;
			}
		}else{
			PlayerPrefs.SetInt("RemoveAdsBought", 0);
			PlayerPrefs.Save();
		}


		if(PlayerPrefs.HasKey("UnlockAllBought")){
			if(PlayerPrefs.GetInt("UnlockAllBought") == 1){
				unlockAllBought = true;
			}else{
				unlockAllBought = false;
			}
		}else{
			PlayerPrefs.SetInt("UnlockAllBought", 0);
			PlayerPrefs.Save();
		}


		// Because it comes after the unlock-all check, a bought special offer forces
		// unlockAllBought on and overrides the extra slot count read above, whatever those keys
		// hold.
		if(PlayerPrefs.HasKey("SpecialOfferBought")){
			if(PlayerPrefs.GetInt("SpecialOfferBought") == 1){
				specialOfferBought = true;
				unlockAllBought = true;
				unlockedExtraSlots = -1000;
			}else{
				specialOfferBought = false;
			}
		}else{
			PlayerPrefs.SetInt("SpecialOfferBought", 0);
			PlayerPrefs.Save();
		}

		// KEYS
		
		if(PlayerPrefs.HasKey("SmallPackBought")){
			if(PlayerPrefs.GetInt("SmallPackBought") == 1){
				smallPackBought = true;
			}else{
				smallPackBought = false;
			}
		}else{
			PlayerPrefs.SetInt("SmallPackBought", 0);
			PlayerPrefs.Save();
		}
		
		if(PlayerPrefs.HasKey("MediumPackBought")){
			if(PlayerPrefs.GetInt("MediumPackBought") == 1){
				mediumPackBought = true;
			}else{
				mediumPackBought = false;
			}
		}else{
			PlayerPrefs.SetInt("MediumPackBought", 0);
			PlayerPrefs.Save();
		}
		
		if(PlayerPrefs.HasKey("LargePackBought")){
			if(PlayerPrefs.GetInt("LargePackBought") == 1){
				largePackBought = true;
			}else{
				largePackBought = false;
			}
		}else{
			PlayerPrefs.SetInt("LargePackBought", 0);
			PlayerPrefs.Save();
		}

		// Without the key, selectedKeyIndex stays at -1.
		if(PlayerPrefs.HasKey("SelKey"))
			selectedKeyIndex = PlayerPrefs.GetInt("SelKey");




		// ********** NOTIFICATIONS


		if(PlayerPrefs.HasKey("SecurityCheckNotif")){

			securityCheckNotification = true;

			// Only the presence of NewModulesNotif matters here, not its value.
			if(PlayerPrefs.HasKey("NewModulesNotif")){
				newModulesNotification = true;
			}else{
				newModulesNotification = false;
			}
		}else{
				// CHECK IF THE USER OPEN THE APP AT LEAST ONE TIME

			if(appStartedNumber >= 2){
				securityCheckNotification = false;
				newModulesNotification = false;
			}else{
				securityCheckNotification = true;
				newModulesNotification = true;
				PlayerPrefs.SetInt("SecurityCheckNotif", 1);
				PlayerPrefs.SetInt("NewModulesNotif", 1);
				PlayerPrefs.Save();
			}
		}
	}

	public static bool smallPackBought = false;

	public static bool mediumPackBought = false;
	
	public static bool largePackBought = false;


	public static bool removeAdsBought = false;

	// UNLOCK ALL
	public static bool unlockAllBought = false;


	// SPECIAL OFFER
	public static bool specialOfferBought = false;

	public static bool showZenvirixBanner = false;
	public static bool interstitialHasShown = false;

	
	public static bool reduceComponents = true;
	

	// Love calculator and zodiac match remaining time if we close the app
	public static int 	remainingTimeLoveCalculator = 0;
	public static int 	remainingTimeZodiacMatch = 0;
	public static int 	remainingTimeSecurityCheck = 0;

	public static int timeToWaitLoveCalculator = 1800;
	public static int timeToWaitZodiacMatch = 1800;
	public static int timeToWaitSecurityCheck = 60;

	public static bool shouldTickForLoveCalculator = false;
	public static bool shouldTickForZodiacMatch = false;
	public static bool shouldTickForSecurityCheck = false;

	
	/*****************************************************
	* 
	*  SINGLETON
	* 
	*/
	
	private static GlobalVariables instance;
	public static GlobalVariables Instance
	{
		get
		{
			if(instance == null)
			{
				// Found in the scene on first access and cached; it returns null if no
				// GlobalVariables exists.
				instance = FindObjectOfType(typeof(GlobalVariables)) as GlobalVariables;
			}
			return instance;
		}
	}

	public static int unlockedExtraSlots = 0; // -1000; to show all the slots

	/// <summary>
	/// On every quit, schedules notifications and then saves TimerTick state.
	/// </summary>
	void OnApplicationQuit(){
		NotifficationsManager.SetNottifications();
		TimerTick.Instance.SaveParameters();
	}
	
	// Called when the player's application pauses or loses/gains focus.
	void OnApplicationPause(bool status)
	{

		if(status){ // On pause (close, go to second screen or receieve phone call)

			// Application.loadedLevel is the current scene's build index, so timer state is saved
			// on pause everywhere except in the scene whose index equals TimerTick.timerScene.
			if(Application.loadedLevel != TimerTick.timerScene){

				// Save time for timers
				TimerTick.Instance.SaveParameters();
			}

		
			NotifficationsManager.SetNottifications();

		}else{ // Open the app

			NotifficationsManager.CancelNotiffications();
		}


	}

	/// <summary>
	/// The msg argument is ignored; any call turns Unity's default logger off for the rest of the
	/// run.
	/// </summary>
	public void DisableLog(string msg){
		Debug.logger.logEnabled = false;
	}

	public static string currentModule = string.Empty;

	public static bool dontShowInterstitialFirstTime = true;

	public static bool allowBannerShowing = true;

	// SELECTED KEY
	public static int selectedKeyIndex = -1;

	public static bool securityChecked = false;








	// NEW MODLDES NOTIFICATIONS

	public static 
	bool securityCheckNotification = false;
	public static
	bool newModulesNotification = true;

	public static string applicationID = "com.personal.dear.diary.with.lock.secret.journal";
}
