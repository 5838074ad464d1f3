/*
 * Keeps a persistent overlay whose first child is a loading popup, shown for
 * fakeLoadingRemovalTimer seconds each time the app is paused, once showFakeLoading has been set.
 * After every scene load it moves two grandchildren of the popup to the camera's depth plus one so
 * they stay in view. SetShowFakeLoading turns the flag on and, while the popup is up, reschedules
 * or forces its hiding.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FakeLoading : MonoBehaviour {

	void OnEnable(){
		SceneManager.sceneLoaded += OnLevelLoaded;
	}

	
	void OnDisable(){
		SceneManager.sceneLoaded -= OnLevelLoaded;
	}


	void OnLevelLoaded(Scene scene, LoadSceneMode mode){
		// Example: a camera at z -10 puts both objects at (0, 0, -9); the check skips
		// repositioning when the first one is already there.
		if(transform.GetChild(0).GetChild(0).position.z != 
		   Camera.main.transform.position.z + 1f){

		Transform fakeLoadingTransform = transform.GetChild(0).GetChild(0);
		Vector3 loc = new Vector3(0, 0, Camera.main.transform.position.z + 1f);
		transform.GetChild(0).GetChild(1).position = loc;
		fakeLoadingTransform.position = loc;
		}
	}
	
	public static int fakeLoadingRemovalTimer = 8;
	
	private static FakeLoading instance;
	public static FakeLoading Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(FakeLoading)) as FakeLoading;
			}
			return instance;
		}
	}

	void Awake(){
		DontDestroyOnLoad (gameObject);
	}

	public static 
		bool showFakeLoading = false;

	void DisableFakeLoadingPopup(){
		transform.GetChild(0).gameObject.SetActive(false);

		ZenvirixCMS.Instance.CMSLoadingHidden();
	}

	void OnApplicationPause(bool status){

		if(status && showFakeLoading){
			// Cancelling first keeps a pause during an open popup from stacking two hide calls,
			// and the 8 second window starts over.
			CancelInvoke("DisableFakeLoadingPopup");
			transform.GetChild(0).gameObject.SetActive(true);
			Invoke("DisableFakeLoadingPopup", fakeLoadingRemovalTimer);
			ZenvirixCMS.Instance.CMSLoadingStarted();
		}
	}


	public void ActivateFakeLoading(bool status){
		transform.GetChild(0).gameObject.SetActive(status);
	}

	/// <summary>
	/// message is a delay in seconds as text with a dot, whatever the device's language, and an
	/// empty one hides at once. "2.5" hides after 2.5 s and closes the quiz popup at 2.7 s.
	/// Non-numeric text makes float.Parse throw.
	/// </summary>
	public void SetShowFakeLoading(string message){
	
		if(!showFakeLoading)
			showFakeLoading = true;

		// When the popup is not showing, only the flag changes.
		if(transform.GetChild(0).gameObject.activeSelf){
			CancelInvoke("DisableFakeLoadingPopup");
			
			if(message.Equals(string.Empty)){
				DisableFakeLoadingPopup();
			}else{

				Invoke("DisableFakeLoadingPopup", float.Parse(message, CultureInfo.InvariantCulture));

				if(GlobalVariables.currentModule == "Quiz")
					S10_Quiz.Instance.CloseQuizInterfacePopup(float.Parse(message, CultureInfo.InvariantCulture) + .2f);
			}

		}
	}
}
