using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the scene classes that tell the player what a purchase made in them brought, in the
/// scene's PopUps/TextDialogPopup1.
/// </summary>
public class PurchaseScene : MonoBehaviour {

	/// <summary>
	/// The scene's native ads, taken away when remove ads is bought.
	/// </summary>
	public FacebookNativeAd[] nativeAds = new FacebookNativeAd[0];

	public void SlotsBought(int amount){
		OpenTextDialog(LanguageManager.congratulations, amount + " " + LanguageManager.newSlots);
	}

	public void RemoveAdsBought(){
		foreach(FacebookNativeAd nativeAd in nativeAds){
			if(nativeAd != null)
				nativeAd.RemoveAdCompletly();
		}
		OpenTextDialog(LanguageManager.congratulations, LanguageManager.removeAds);
	}

	public void UnlockAllBought(){
		OpenTextDialog(LanguageManager.congratulations, LanguageManager.unlockAll);
	}

	/// <summary>
	/// Opens the scene's text dialog with a header and a body; the back button then closes it.
	/// </summary>
	public static void OpenTextDialog(string header, string body){
		Transform popup = GameObject.Find ("PopUps").transform.Find ("TextDialogPopup1");
		popup.Find ("AnimationHolder/Header/Text").GetComponent<Text> ().text = header;
		popup.Find ("AnimationHolder/Body/Text").GetComponent<Text> ().text = body;
		popup.gameObject.SetActive (true);
		popup.GetComponent<Animator> ().Play ("PopupOpen");
		EscapeButtonManager.Instance.previousLocation = EscapeButtonManager.Instance.currentLocation;
		EscapeButtonManager.Instance.currentLocation = EscapeButtonManager.LocationType.CustomPopup;
	}
}
