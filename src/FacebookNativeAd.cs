/*
 * Drives one native ad panel: LoadAd creates an ad for placementID, wires its callbacks and
 * reloads itself every 15 seconds until CancelLoading stops it. When an ad loads, its text is
 * copied at once, while the icon, cover and choices images arrive through coroutines and are
 * picked up by OnGUI polling. Child 0 is the live ad view; with dualAd, child 1 holds default
 * content shown on failure. The static showAnyAd is shared by every instance, so cancelling on one
 * panel suppresses load callbacks on all of them until some panel calls LoadAd again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;

[RequireComponent (typeof (CanvasRenderer))]
[RequireComponent (typeof (RectTransform))]
public class FacebookNativeAd : MonoBehaviour {
	private NativeAd nativeAd;
	public string placementID;
	
	[Header("Text:")]
	public Text title;
	
	[Header("Images:")]
	public bool hasCoverImage;
	public Image coverImage;
	public Image iconImage;
	
	[Header("Buttons:")]
	public Text callToAction;
	public Button callToActionButton;
	
	[Header("")]
	public Sprite dualAdDefaultIcon;
	public Sprite dualAdDefaultCover;
	public string dualAdDefaultTitle;
	
	[Header("Ad Choices:")]
	[SerializeField]
	private AdChoices adChoices;
	public bool dualAd;

	public bool isVisible;


	public bool loadOnAwake;
	
	public static bool showMainScreen = true;
	public static bool showCategories = true;
	public static bool showMyDiary = true;
	public static bool showSelfieDiary = true;
	public static bool showDreamDiary = true;
	public static bool showFriendshipDiary = true;
	public static bool showLoveCalculator = true;
	public static bool showZodiacMatch = true;

	public static bool showAnyAd = true;

	void Awake ()
	{
		if(loadOnAwake)
			LoadAd ();
	}
	
	/// <summary>
	/// Runs on every GUI event and copies sprites once the image coroutines have filled them, which
	/// is why HideNativeAd nulls them to keep the defaults from being overwritten.
	/// </summary>
	void OnGUI ()
	{
		if (hasCoverImage && nativeAd != null && nativeAd.CoverImage != null) {
			coverImage.sprite = nativeAd.CoverImage;
		}
		if (nativeAd != null && nativeAd.IconImage != null) {
			iconImage.sprite = nativeAd.IconImage;
		}
		if (nativeAd != null && nativeAd.AdChoicesImage != null) {
			adChoices.SetNativeAd (nativeAd);
		}
	}
	
	void OnDestroy ()
	{
		if (nativeAd) {
			nativeAd.Dispose ();
		}
	}

	public void LoadAd(){

		// Re-arms the shared flag so that an earlier CancelLoading on any panel no longer blocks
		// this load's callback.
		showAnyAd = true;

		// Returning here also skips the Invoke below, so the 15 second reload cycle ends once ads
		// are removed.
		if(GlobalVariables.removeAdsBought)
			return;

		// The last load's ad is released before the new one takes its place.
		if (this.nativeAd) {
			this.nativeAd.Dispose ();
		}

		NativeAd nativeAd = new NativeAd (placementID);
		this.nativeAd = nativeAd;
		
		// Must be called before registerGameObjectForImpression and data methods
		nativeAd.RegisterGameObjectForImpression (gameObject, new Button[] { callToActionButton });
		
		// All the data is available as soon as the ad is successfully loaded
		nativeAd.NativeAdDidLoad = delegate() {


			if(!showAnyAd)
				return;

			// StartCoroutine needs an active object, so an inactive panel skips the loaded ad
			// entirely.
			if (gameObject.activeInHierarchy) {
				
				// Assign news feed image and icon
				StartCoroutine (nativeAd.LoadIconImage (nativeAd.IconImageURL));
				StartCoroutine (nativeAd.LoadCoverImage (nativeAd.CoverImageURL));
				StartCoroutine (nativeAd.LoadAdChoicesImage (nativeAd.AdChoicesImageURL));
				
				// Assign text fields
				title.text = nativeAd.Title;
				callToAction.text = nativeAd.CallToAction;

				ShowNativeAd();
			}
		};
		
		// Implement application error handler for this ad
		nativeAd.NativeAdDidFailWithError = delegate(string error) {
			HideNativeAd();
		};
		
		nativeAd.NativeAdWillLogImpression = delegate() {
		};
		
		nativeAd.NativeAdDidClick = delegate() {
		};
		if(!GlobalVariables.removeAdsBought){
			nativeAd.LoadAd ();
			// Rescheduled whether or not the load succeeds; each call disposes the previous ad, so
			// a panel keeps only one live ad.
			Invoke("LoadAd", 15f);
		}
	}

	public void CancelLoading(){
		// Because the flag is static, this blocks the did-load callback on every panel, not only
		// this one, and content already shown stays visible.
		showAnyAd = false;
		CancelInvoke("LoadAd");
	}
	
	public void ShowNativeAd(){
		if(!GlobalVariables.removeAdsBought){

			transform.GetChild(0).gameObject.SetActive(true);


			if(dualAd)
				transform.GetChild(1).gameObject.SetActive(false);
		}
	}

	public void HideNativeAd(){
		if(!GlobalVariables.removeAdsBought){

			if(dualAd){
				// Clearing the loaded images stops OnGUI from putting the ad's pictures back over
				// the default sprites set below.
				if (nativeAd != null && nativeAd.IconImage != null)
					nativeAd.IconImage = null;
				
				if (nativeAd != null && nativeAd.CoverImage != null)
					nativeAd.CoverImage = null;


				iconImage.sprite = dualAdDefaultIcon;

				if(coverImage != null)
					coverImage.sprite = dualAdDefaultCover;


				title.text = dualAdDefaultTitle;
				callToAction.text = "Install";


				transform.GetChild(1).gameObject.SetActive(true);
			}

			// Without dualAd, a failure only hides the ad view and shows nothing in its place.
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	public void LoadAdWithDelay(float delay){
		if(!GlobalVariables.removeAdsBought){
			StartCoroutine (LoadAdWithDelayCoroutine (delay));
		}
	}

	/// <summary>
	/// Waits delay seconds, then calls LoadAd, which from then on keeps its own 15 second cycle.
	/// </summary>
	IEnumerator LoadAdWithDelayCoroutine(float delay){
		yield return new WaitForSeconds(delay);
		LoadAd ();
	}

	public void GoToMarket(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.LoveStory.HighSchool.For.Teenage.Girls");
	}

	void OnDisable(){
	}

	void OnEnable(){
	}

	public void RemoveAdCompletly(){
		
		CancelLoading();
		transform.GetChild(0).gameObject.SetActive(false);
		
		if(dualAd)
			transform.GetChild(1).gameObject.SetActive(false);

		gameObject.SetActive (false);
	}


	public void CancelAndDisable(){
		CancelLoading ();
		// Expects two children even when dualAd is off; only the active ones are switched off.
		if(transform.GetChild(0).gameObject.activeSelf)
			transform.GetChild(0).gameObject.SetActive(false);
		if(transform.GetChild(1).gameObject.activeSelf)
			transform.GetChild(1).gameObject.SetActive(false);
	}
}
