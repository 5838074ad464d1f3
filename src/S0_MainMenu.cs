using UnityEngine;

public class S0_MainMenu : PurchaseScene {

	// Set by the diary's animation once its pages may be turned.
	public bool allowPageTurning;

	// The menu's diary, the object that holds DiaryTop, CategoriesHolder and ButtonsHolder.
	public Animator diaryAnimator;

	private static S0_MainMenu instance;
	public static S0_MainMenu Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(S0_MainMenu)) as S0_MainMenu;
			}
			return instance;
		}
	}

	void Awake(){
		GlobalVariables.currentModule = "MainMenu";
	}

	public void ToggleDiaryAnimator(bool status){
		diaryAnimator.enabled = status;
	}

	public void ClosePopup(string popupName){
		GameObject.Find("Canvas").transform.Find("PopUps/" + popupName).GetComponent<Animator>().Play("PopupClose");
		EscapeButtonManager.Instance.currentLocation = EscapeButtonManager.Instance.previousLocation;
	}

	public void SpecialOfferBought(){
		OpenTextDialog(LanguageManager.congratulations, LanguageManager.unlockAll + "\n" + LanguageManager.unlimitedSlots);
	}

	/// <summary>
	/// Tells of the new modules once; GlobalVariables reads only the presence of the key, so it is
	/// deleted.
	/// </summary>
	public void CheckForNewModulesNotification(){
		if(GlobalVariables.newModulesNotification){
			OpenTextDialog(LanguageManager.newFeature, LanguageManager.kissMeter + "\n" + LanguageManager.memories + "\n" + LanguageManager.quiz);
			GlobalVariables.newModulesNotification = false;
			PlayerPrefs.DeleteKey("NewModulesNotif");
			PlayerPrefs.Save();
		}
	}
}
