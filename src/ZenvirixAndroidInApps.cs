/*
 * Handles Android in-app purchases for the game. The native Android activity is reached through
 * the `UnityPlayer` `currentActivity` object, and its results come back as single strings to the
 * handlers here. Those strings are split on '#' between fields and '!' between entries.
 * `OnInAppLoad` sets the `canBuyInApp` flag that `BuyInApp` checks. `PriceForAllInApps` fills the
 * `Shop` prices and restores owned products. `InAppBought` grants a product, saves it to
 * `PlayerPrefs`, tells the current scene, disables the shop button and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ZenvirixAndroidInApps : MonoBehaviour
{

    /// <summary>
    /// Falls back to searching the scene when `Awake` has not yet stored an instance, and returns
    /// null if no such component exists.
    /// </summary>
    public static ZenvirixAndroidInApps Instance { get { 
			if (instance == null) 		
				instance = FindObjectOfType (typeof(ZenvirixAndroidInApps)) as ZenvirixAndroidInApps;
			return instance;
		} 
	}

	private static ZenvirixAndroidInApps instance;

	/// <summary>
	/// Stays false until `OnInAppLoad` gets "1" as its first field; while false, `BuyInApp` only
	/// shows the unavailable popup.
	/// </summary>
	public static bool canBuyInApp = false;

	/// <summary>
	/// Holds the last full price message exactly as received; it is never parsed again here.
	/// </summary>
	public static string inAppsPrices = string.Empty;

	#region Unity Methods

	private void Awake(){
		// Each `Awake` overwrites the stored instance, so the most recently woken copy becomes
		// `Instance`.
		instance = this;

		// The object name is fixed at runtime so it stays the same whatever the scene calls it.
		this.transform.name = "ZenvirixAndroidInApps";

		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// Expects "value#result" and needs at least one '#', or `tmp[1]` throws; only the first field
	/// is checked, so "1#x" enables buying and anything else leaves the flag as it was.
	/// </summary>
	void OnInAppLoad(string fullsg){
		
		string[] tmp = fullsg.Split('#');
		string value = tmp[0];
		string result = tmp[1];

		if(value.Equals("1")){		
			canBuyInApp = true;
		}
	}

	/// <summary>
	/// Expects "productId#resultCode"; only code "0" grants anything, so "small_slots_pack#0" adds
	/// 10 slots while "small_slots_pack#-1" changes nothing.
	/// </summary>
	void InAppBought(string message){
		
		string[] tmp = message.Split('#');
		string value = tmp[0];
		string result = tmp[1];

		if(result == "0"){

			switch (value) {
				case "small_slots_pack":

					// A negative count is left alone, so a slots pack cannot overwrite the -1000
					// written by the unlimited-slots offer; from 5 slots this gives 15.
					if (GlobalVariables.unlockedExtraSlots >= 0) { 
						GlobalVariables.unlockedExtraSlots = GlobalVariables.unlockedExtraSlots + 10;
						PlayerPrefs.SetInt ("UnlockedExtraSlots",GlobalVariables.unlockedExtraSlots);
						PlayerPrefs.Save ();
					}

					PlayerPrefs.SetInt ("SmallPackBought", 1);
					PlayerPrefs.Save ();	
					GlobalVariables.smallPackBought = true;

					// Type 1 tells the active scene to show the granted slot count.
					InAppResultsInCurrentScene (1,10);

					// Each product disables its own shop button index: 4, 5 and 6 for the packs, 1
					// for remove ads, 2 for unlock all.
					Shop.Instance.DisableButton (4);

					SoundManager.Instance.Play_InAppBought ();

					break;
				case "medium_slots_pack":

					if (GlobalVariables.unlockedExtraSlots >= 0) { 
						GlobalVariables.unlockedExtraSlots = GlobalVariables.unlockedExtraSlots + 50;
						PlayerPrefs.SetInt ("UnlockedExtraSlots",GlobalVariables.unlockedExtraSlots);
						PlayerPrefs.Save ();
					}

					PlayerPrefs.SetInt ("MediumPackBought", 1);
					PlayerPrefs.Save ();	
					GlobalVariables.mediumPackBought = true;

					InAppResultsInCurrentScene (1, 50);

					Shop.Instance.DisableButton (5);

					SoundManager.Instance.Play_InAppBought ();
					
					break;
				case "large_slots_pack":

					if (GlobalVariables.unlockedExtraSlots >= 0) { 
						GlobalVariables.unlockedExtraSlots = GlobalVariables.unlockedExtraSlots + 100;
						PlayerPrefs.SetInt ("UnlockedExtraSlots",GlobalVariables.unlockedExtraSlots);
						PlayerPrefs.Save ();
					}

					PlayerPrefs.SetInt ("LargePackBought", 1);
					PlayerPrefs.Save ();	
					GlobalVariables.largePackBought = true;

					InAppResultsInCurrentScene (1, 100);

					Shop.Instance.DisableButton (6);

					SoundManager.Instance.Play_InAppBought ();

					break;
				case "remove_ads":

					PlayerPrefs.SetInt ("RemoveAdsBought", 1);
					PlayerPrefs.Save ();	
					GlobalVariables.removeAdsBought = true;
					GlobalVariables.showZenvirixBanner = false;

					// Scene notice, button change and sound only happen when the loaded level
					// index is 2 or higher; the saved flag, banner hiding and native call happen
					// in every scene.
					if (Application.loadedLevel >= 2) {
						InAppResultsInCurrentScene (2, 0);	
						Shop.Instance.DisableButton (1);
						SoundManager.Instance.Play_InAppBought ();
					}
						
					ZenvirixCMS.Instance.HideBanner ();
					
					// Any exception from the Java call is caught and logged, so the purchase stays
					// recorded even if the activity call fails.
					try{
						using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
						{
							using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
							{
								jo.Call("RemoveAds");
							}
						}
					}catch{ Debug.Log ("Error Contacting Android! Flurry call remove ads.");}

					break;
				case "unlock_all":

					PlayerPrefs.SetInt ("UnlockAllBought", 1);
					PlayerPrefs.Save ();	
					GlobalVariables.unlockAllBought = true;

					InAppResultsInCurrentScene (3, 0);

					Shop.Instance.DisableButton (2);

					SoundManager.Instance.Play_InAppBought ();
					
					break;
				case "unlock_all_plus_unlimited_slots":

					// These settings are written together and saved once below; this case disables
					// no shop button.
					PlayerPrefs.SetInt ("UnlockAllBought", 1);

					GlobalVariables.unlockAllBought = true;

					PlayerPrefs.SetInt ("SpecialOfferBought", 1);

					GlobalVariables.specialOfferBought = true;

					// -1000 makes every later ">= 0" slot check skip, so no pack changes the count
					// again.
					GlobalVariables.unlockedExtraSlots = -1000;
					PlayerPrefs.SetInt ("UnlockedExtraSlots",GlobalVariables.unlockedExtraSlots);

					PlayerPrefs.Save ();	

					// Type 4 is only acted on when the current module is "MainMenu".
					InAppResultsInCurrentScene (4, 0);

					SoundManager.Instance.Play_InAppBought ();
					
					break;
			}

		}else{

			// Every listed nonzero code, and any code not listed, falls through with no effect.
			switch (result) {
				case "-1":
					break;
				case "-2":
					break;
				case "-3":
					break;
				case "-4":
					break;
				case "-5":
					break;
				case "-6":
					break;
				case "-7":
					break;
				case "-8":
					break;
				case "-9":
					break;
				case "-10":
					break;

				case "1":
					break;
				case "2":
					break;
				case "3":
					break;
				case "4":
					break;
				case "5":
					break;
				case "6":
					break;
				case "7":
					break;
				case "8":
					break;
				
				case "-1000":
					break;
				case "-1001":
					break;
				case "-1002":
					break;
				case "-1003":
					break;
				case "-1004":
					break;
				case "-1005":
					break;
				case "-1006":
					break;
				case "-1007":
					break;
				case "-1008":
					break;
				case "-1009":
					break;
				case "-1010":
					break;
			}

		}
		
	}

	/// <summary>
	/// Routes a purchase to the active module's singleton. Type 1 means slots, 2 remove ads, 3
	/// unlock all and 4 the special offer, which only "MainMenu" handles. An unknown module or type
	/// does nothing.
	/// </summary>
	private void InAppResultsInCurrentScene(int type, int slotsAmount){
		switch (GlobalVariables.currentModule) {
		case "MainMenu":
			if(type == 1){
				S0_MainMenu.Instance.SlotsBought(slotsAmount);
			}else if(type == 2){
				S0_MainMenu.Instance.RemoveAdsBought();
			}else if(type == 3){
				S0_MainMenu.Instance.UnlockAllBought();
			}else if(type == 4){
				S0_MainMenu.Instance.SpecialOfferBought();
			}
			break;
		case "DiaryDesign":
			if(type == 1){
				S1_DiaryDesign.Instance.SlotsBought(slotsAmount);
			}else if(type == 2){
				S1_DiaryDesign.Instance.RemoveAdsBought();
			}else if(type == 3){
				S1_DiaryDesign.Instance.UnlockAllBought();
			}
			break;
		case "MyDiary":
			if(type == 1){
				S2_MyDiary.Instance.SlotsBought(slotsAmount);
			}else if(type == 2){
				S2_MyDiary.Instance.RemoveAdsBought();
			}else if(type == 3){
				S2_MyDiary.Instance.UnlockAllBought();
			}
			break;
		case "SelfieDiary":
			if(type == 1){
				S3_SelfieDiary.Instance.SlotsBought(slotsAmount);
			}else if(type == 2){
				S3_SelfieDiary.Instance.RemoveAdsBought();
			}else if(type == 3){
				S3_SelfieDiary.Instance.UnlockAllBought();
			}
			break;
		case "DreamDiary":
			if(type == 1){
				S4_DreamDiary.Instance.SlotsBought(slotsAmount);
			}else if(type == 2){
				S4_DreamDiary.Instance.RemoveAdsBought();
			}else if(type == 3){
				S4_DreamDiary.Instance.UnlockAllBought();
			}
			break;
		case "FriendshipDiary":
			if(type == 1){
				S5_FriendshipDiary.Instance.SlotsBought(slotsAmount);
			}else if(type == 2){
				S5_FriendshipDiary.Instance.RemoveAdsBought();
			}else if(type == 3){
				S5_FriendshipDiary.Instance.UnlockAllBought();
			}
			break;
		case "LoveCalculator":
			if(type == 1){
				S6_LoveCalculator.Instance.SlotsBought(slotsAmount);
			}else if(type == 2){
				S6_LoveCalculator.Instance.RemoveAdsBought();
			}else if(type == 3){
				S6_LoveCalculator.Instance.UnlockAllBought();
			}
			break;
		case "ZodiacMatch":
			if(type == 1){
				S7_ZodiacMatch.Instance.SlotsBought(slotsAmount);
			}else if(type == 2){
				S7_ZodiacMatch.Instance.RemoveAdsBought();
			}else if(type == 3){
				S7_ZodiacMatch.Instance.UnlockAllBought();
			}
			break;
		}
	}

	/// <summary>
	/// Expects "id#price#purchased" entries joined by '!', and every entry needs three fields or
	/// the indexing throws. Each known id sets its `Shop` price, and "true" restores ownership.
	/// </summary>
	void PriceForAllInApps(string fullmsg){
		
		inAppsPrices = fullmsg;
		
		string[] inApps = fullmsg.Split('!'); 
		for (int i = 0; i < inApps.Length; i++) {
			string[] inApp = inApps [i].Split ('#');

			string type = inApp [0];
			string price = inApp [1];
			string purchased = inApp [2];

			switch (type) {
			case "remove_ads":
				Shop.price_RemoveAds = price;
				if (purchased.Equals ("true")) {								
					GlobalVariables.removeAdsBought = true;
					GlobalVariables.showZenvirixBanner = false;
					// Both a missing key and a stored 0 end up as 1; a stored 1 is left as it is.
					if (!PlayerPrefs.HasKey ("RemoveAdsBought")) {
						PlayerPrefs.SetInt ("RemoveAdsBought", 1);
					} else if (PlayerPrefs.GetInt ("RemoveAdsBought") == 0) {
						PlayerPrefs.SetInt ("RemoveAdsBought", 1);
					}
					PlayerPrefs.Save ();	
				}
				break;
			case "unlock_all":
				Shop.price_UnlockAll = price;
				if (purchased.Equals ("true")) {
					GlobalVariables.unlockAllBought = true;
					if (!PlayerPrefs.HasKey ("UnlockAllBought")) {
						PlayerPrefs.SetInt ("UnlockAllBought", 1);
					} else if (PlayerPrefs.GetInt ("UnlockAllBought") == 0) {
						PlayerPrefs.SetInt ("UnlockAllBought", 1);
					}
					PlayerPrefs.Save ();	
				}
				break;
			case "small_slots_pack":
				Shop.price_SmallSlotsPack = price;
				if (purchased.Equals ("true")) {
					// Slots are only added when the pack flag is not yet stored as 1, so the same
					// ownership reported on every launch does not add them again.
					if (!PlayerPrefs.HasKey ("SmallPackBought") || PlayerPrefs.GetInt ("SmallPackBought") == 0) {
						if (GlobalVariables.unlockedExtraSlots >= 0) { 
							GlobalVariables.unlockedExtraSlots = GlobalVariables.unlockedExtraSlots + 10;
							PlayerPrefs.SetInt ("UnlockedExtraSlots",GlobalVariables.unlockedExtraSlots);
							PlayerPrefs.Save ();
						}
						PlayerPrefs.SetInt ("SmallPackBought", 1);
						PlayerPrefs.Save ();
					}
					// The in-memory flag is set whenever the store reports ownership, even when
					// the saved data already had it.
					GlobalVariables.smallPackBought = true;
				}
				break;
			case "medium_slots_pack":
				Shop.price_MediumSlotsPack = price;
				if (purchased.Equals ("true")) {
					if (!PlayerPrefs.HasKey ("MediumPackBought") || PlayerPrefs.GetInt ("MediumPackBought") == 0) {
						if (GlobalVariables.unlockedExtraSlots >= 0) { 
							GlobalVariables.unlockedExtraSlots = GlobalVariables.unlockedExtraSlots + 50;
							PlayerPrefs.SetInt ("UnlockedExtraSlots",GlobalVariables.unlockedExtraSlots);
							PlayerPrefs.Save ();
						}
						PlayerPrefs.SetInt ("MediumPackBought", 1);
						PlayerPrefs.Save ();
					}
					GlobalVariables.mediumPackBought = true;
				}
				break;
			case "large_slots_pack":
				Shop.price_LargeSlotsPack = price;
				if (purchased.Equals ("true")) {
					if (!PlayerPrefs.HasKey ("LargePackBought") || PlayerPrefs.GetInt ("LargePackBought") == 0) {
						if (GlobalVariables.unlockedExtraSlots >= 0) { 
							GlobalVariables.unlockedExtraSlots = GlobalVariables.unlockedExtraSlots + 100;
							PlayerPrefs.SetInt ("UnlockedExtraSlots",GlobalVariables.unlockedExtraSlots);
							PlayerPrefs.Save ();
						}
						PlayerPrefs.SetInt ("LargePackBought", 1);
						PlayerPrefs.Save ();
					}
					GlobalVariables.largePackBought = true;
				}
				break;
			case "unlock_all_plus_unlimited_slots":
				Shop.price_specialOffer = price;
				if (purchased.Equals ("true")) {
					GlobalVariables.specialOfferBought = true;
					GlobalVariables.unlockAllBought = true;
					// Restoring this offer always forces the -1000 slot value, whatever count was
					// saved before.
					GlobalVariables.unlockedExtraSlots = -1000;
					PlayerPrefs.SetInt ("UnlockedExtraSlots",GlobalVariables.unlockedExtraSlots);
					PlayerPrefs.SetInt ("UnlockAllBought", 1);
					if (!PlayerPrefs.HasKey ("SpecialOfferBought")) {
						PlayerPrefs.SetInt ("SpecialOfferBought", 1);
					} else if (PlayerPrefs.GetInt ("SpecialOfferBought") == 0) {
						PlayerPrefs.SetInt ("SpecialOfferBought", 1);
					}
					PlayerPrefs.Save ();
				}
				break;
			}
		}

	}

	/// <summary>
	/// Shows the localized "in-app not available" dialog with the locked sound; it is used both
	/// when buying is disabled and when the native call fails.
	/// </summary>
	private void CantBuyPopUp(){
		PurchaseScene.OpenTextDialog (LanguageManager.inAppProblem, LanguageManager.thisInAppPurchaseInNotAvailable);
		SoundManager.Instance.Play_Locked ();
	}

	/// <summary>
	/// Passes the product id to the activity's `BuyInApp`; the outcome comes back later through
	/// `InAppBought`, not from this call.
	/// </summary>
	public void BuyInApp(string ID){
		if(canBuyInApp){
			try{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						jo.Call("BuyInApp",ID.ToString());
					}
				}
			}catch{ Debug.Log ("Error Contacting Android - BuyInApp! " + ID); CantBuyPopUp ();}
		}else{
			CantBuyPopUp ();
			Debug.Log ("Can't buy in-app! " + ID);
		}
	}

	#endregion

}
