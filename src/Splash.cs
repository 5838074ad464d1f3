/*
 * Drives the splash screen: it hides the loading overlay and may request a banner, then after a
 * half-second delay fills a progress bar before loading the main menu scene. The bar advances to a
 * quarter once the interstitial is initialized, to half once the offerwall is initialized, and
 * then runs to full.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class Splash : MonoBehaviour {
    private AsyncOperation progress;
    private Image progressBar;

    private int appStartedNumber;

    private void Awake () {
        ZenvirixCMS.Instance.CMSLoadingHidden();               
    }
    private void Start () {
        // Requires an object named ProgressBarFill that carries an Image; otherwise Find returns
        // null and the GetComponent call throws.
        progressBar = GameObject.Find("ProgressBarFill").GetComponent<Image>();
        Invoke("StartLoadingScene", 0.5f);
        // A banner is requested only when ad removal has not been bought.
        if (!GlobalVariables.removeAdsBought)
        {
            ZenvirixCMS.Instance.IsBannerAvailable(1);
        }
    }

    private void LoadSceneSetFakeLoading () {
        FakeLoading.showFakeLoading = true; 
        ZenvirixCMS.Instance.CMSLoadingHidden();
        ZenvirixCMS.Instance.StartInterstitialBeforeSplashFinished();
        Application.LoadLevel("S0_MainMenu");
    }

    private void StartLoadingScene () {
        StartCoroutine (LoadScene ());
    }

    private IEnumerator LoadScene2 () {
        yield return null;
        progress.allowSceneActivation = true;
    }

     private float myProgress = 0.0f;
     
    /// <summary>
    /// Each step adds 0.05 and waits 0.01 seconds, so each of the first two stages takes about five
    /// steps; the flag waits poll once per frame with no time limit.
    /// </summary>
    private IEnumerator LoadScene() {
        while (!CrossPromotion.interstitialInitialized) {
           yield return null;
        }
        while (myProgress < 0.25f) {
            myProgress += 0.05f;   
            progressBar.fillAmount = myProgress;   
            yield return new WaitForSeconds(0.01f);
        }
        while (!CrossPromotion.offerwallInitialized) {
           yield return null;
        }
        while (myProgress < 0.5f) {
            myProgress += 0.05f;   
            progressBar.fillAmount = myProgress;   
            yield return new WaitForSeconds(0.01f);
        }
        yield return null;
        // Runs until the value passes 1, about ten more steps from 0.5, and then the menu scene is
        // loaded.
        while (myProgress <= 1f) {
            myProgress += 0.05f;   
            progressBar.fillAmount = myProgress;   
            yield return new WaitForSeconds(0.01f);
        }
        Application.LoadLevel("S0_MainMenu");
    }
}   
