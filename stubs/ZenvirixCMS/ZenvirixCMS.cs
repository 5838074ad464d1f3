// Stand-in of the maker's ad and loading-screen service (not the service itself): each call is
// logged; it has no ad to show, so an interstitial request ends the ad step at once.
using UnityEngine;

public class ZenvirixCMS : MonoBehaviour
{
	private static ZenvirixCMS instance;
	public static ZenvirixCMS Instance
	{
		get
		{
			if(instance == null)
				instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
			return instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void CMSLoadingHidden() { Debug.Log("ZenvirixCMS: CMSLoadingHidden"); }

	public void CMSLoadingStarted() { Debug.Log("ZenvirixCMS: CMSLoadingStarted"); }

	public void IsBannerAvailable(int id) { Debug.Log("ZenvirixCMS: IsBannerAvailable " + id); }

	public void StartInterstitialBeforeSplashFinished() { Debug.Log("ZenvirixCMS: StartInterstitialBeforeSplashFinished"); }

	public void HideBanner() { Debug.Log("ZenvirixCMS: HideBanner"); }

	public void IsInterstitialAvailable(int id)
	{
		Debug.Log("ZenvirixCMS: IsInterstitialAvailable " + id + ": none");
		Transition.interstitialFinished = true;
		(FindObjectOfType(typeof(Loading)) as Loading).gameObject.SendMessage("LoadScene");
	}
}
