/*
 * These tests cover start-up and app life-cycle behaviour. The intro leads to the splash and then
 * the main menu. The splash progress waits on the cross promotion flags. The tests also check
 * first and later launch prefs, reminder notifications on pause, resume and quit, the Loading
 * scene, disabling the log, and the shape of the quiz data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void IntroLoadsTheSplashWhichFillsTheBarAndOpensTheMainMenu()
	{
		StartApp();
		List<string> loaded = new List<string>();
		// The listener is added only after the intro has loaded, so only the splash and main menu
		// are recorded.
		SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
		float fill = 0f;
		Engine.Frame();
		// The message name is spelled exactly as the receiving method.
		GameObject.Find("IntroLoading").SendMessage("LoadSpashScreen");
		RunUntil(() =>
		{
			GameObject bar = GameObject.Find("ProgressBarFill");
			// The bar exists only in the splash, so the last fill seen there is kept for the check
			// below.
			if (bar)
				fill = bar.GetComponent<Image>().fillAmount;
			return Application.loadedLevelName == "S0_MainMenu";
		}, 20f);
		Assert.Equal(new[] { "_Splash", "S0_MainMenu" }, loaded);
		Assert.True(fill >= 1f);
		Assert.Equal("MainMenu", GlobalVariables.currentModule);
		Assert.True(GlobalVariables.Instance != null && CrossPromotion.Instance != null && ZenvirixAndroidInApps.Instance != null);
		Assert.Null(GameObject.Find("IntroLoading"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SplashStallsUntilEachCrossPromotionStageIsReady()
	{
		Engine.Create(() => Scenes.Add<ZenvirixCMS>("ZenvirixCMS"));
		Engine.LoadScene(Engine.SceneIndex("_Splash"));
		Image bar = GameObject.Find("ProgressBarFill").GetComponent<Image>();
		// With neither promotion flag set, the bar stays empty. Once the interstitial flag is set,
		// 0.6 seconds take it to 0.25, and the offer wall flag lets loading finish.
		Engine.Run(0.8f);
		Assert.Equal(0f, bar.fillAmount);
		CrossPromotion.interstitialInitialized = true;
		Engine.Run(0.6f);
		Assert.Equal(0.25f, bar.fillAmount, 3);
		CrossPromotion.offerwallInitialized = true;
		RunUntil(() => Application.loadedLevelName == "S0_MainMenu");
	}

	[Fact]
	public void FirstLaunchStoresDefaultsAndRaisesBothNotifications()
	{
		StartApp();
		Assert.Equal(1, PlayerPrefs.GetInt("appStartedNumber"));
		// A default of -1 tells a stored 0 apart from a missing key.
		foreach (string key in new[] { "UnlockedExtraSlots", "RemoveAdsBought", "UnlockAllBought", "SpecialOfferBought", "SmallPackBought", "MediumPackBought", "LargePackBought" })
			Assert.Equal(0, PlayerPrefs.GetInt(key, -1));
		Assert.True(GlobalVariables.securityCheckNotification && GlobalVariables.newModulesNotification);
		Assert.True(PlayerPrefs.HasKey("SecurityCheckNotif") && PlayerPrefs.HasKey("NewModulesNotif"));
		Assert.Equal(4.7f, GlobalVariables.upperDragLimit);
		Assert.Equal(-10f, GlobalVariables.lowerDragLimit);
	}

	[Fact]
	public void LaterLaunchRestoresPurchasesAndReadsTheNotificationKeys()
	{
		// The stored launch count 4 must become 5.
		PlayerPrefs.SetInt("appStartedNumber", 4);
		PlayerPrefs.SetInt("RemoveAdsBought", 1);
		// The special offer sets unlockAllBought and -1000 extra slots in memory, but writes no
		// UnlockAllBought pref.
		PlayerPrefs.SetInt("SpecialOfferBought", 1);
		PlayerPrefs.SetInt("MediumPackBought", 1);
		PlayerPrefs.SetInt("SelKey", 3);
		// Only SecurityCheckNotif is stored, so only the security notification comes back on.
		PlayerPrefs.SetInt("SecurityCheckNotif", 1);
		StartApp();
		Assert.Equal(5, PlayerPrefs.GetInt("appStartedNumber"));
		Assert.True(GlobalVariables.removeAdsBought && GlobalVariables.specialOfferBought && GlobalVariables.unlockAllBought && GlobalVariables.mediumPackBought);
		Assert.False(GlobalVariables.showZenvirixBanner || GlobalVariables.smallPackBought);
		Assert.Equal(-1000, GlobalVariables.unlockedExtraSlots);
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockAllBought"));
		Assert.Equal(3, GlobalVariables.selectedKeyIndex);
		Assert.True(GlobalVariables.securityCheckNotification);
		Assert.False(GlobalVariables.newModulesNotification);
	}

	[Fact]
	public void ReturningPlayerWithoutNotificationKeysGetsNone()
	{
		// A launch count above 0 with no notification keys stored means neither notification is
		// raised and no key is created.
		PlayerPrefs.SetInt("appStartedNumber", 1);
		StartApp();
		Assert.False(GlobalVariables.securityCheckNotification || GlobalVariables.newModulesNotification);
		Assert.False(PlayerPrefs.HasKey("SecurityCheckNotif"));
	}

	[Fact]
	public void PauseSavesTimersAndSetsRemindersThatResumeCancelsAndQuitSetsAgain()
	{
		StartInMenu();
		GlobalVariables.remainingTimeLoveCalculator = 120;
		GlobalVariables.remainingTimeZodiacMatch = 60;
		GlobalVariables.remainingTimeSecurityCheck = 30;
		Engine.Pause(true);
		// The three remaining times are saved under RTLC, RTZM and RTSC.
		Assert.Equal(new[] { 120f, 60f, 30f }, new[] { PlayerPrefs.GetFloat("RTLC"), PlayerPrefs.GetFloat("RTZM"), PlayerPrefs.GetFloat("RTSC") });
		// Pausing schedules three reminders with fixed IDs. 11223311 gets the delay string
		// "172800".
		Assert.Equal(new[] { 11223310, 11223311, 11223312 }, AndroidJavaObject.notifications.Keys);
		Assert.Equal("172800", AndroidJavaObject.notifications[11223311].delay);
		// Resuming cancels every reminder, quitting schedules three again, and the next start
		// cancels them.
		Engine.Pause(false);
		Assert.Empty(AndroidJavaObject.notifications);
		Engine.Quit();
		Assert.Equal(3, AndroidJavaObject.notifications.Count);
		StartApp();
		Assert.Empty(AndroidJavaObject.notifications);
	}

	[Fact]
	public void PauseInTheTimerSceneLeavesTheTimersToTimerTickOnQuit()
	{
		// StartApp leaves the app in its first scene. Pausing there stores no RTZM, but quitting
		// writes 90, which Reload shows reached the stored prefs.
		StartApp();
		GlobalVariables.remainingTimeZodiacMatch = 90;
		Engine.Pause(true);
		Assert.False(PlayerPrefs.HasKey("RTZM"));
		Engine.Quit();
		PlayerPrefs.Reload();
		Assert.Equal(90f, PlayerPrefs.GetFloat("RTZM"));
	}

	[Fact]
	public void SingleNotificationIsSetAndCancelledById()
	{
		NotifficationsManager.SetNottification(3600, "Write today", 7);
		// The delay is passed on as a string, so 3600 is recorded as "3600" under ID 7.
		Assert.Equal(("3600", "Write today"), AndroidJavaObject.notifications[7]);
		NotifficationsManager.CancelNotiffication(7);
		Assert.Empty(AndroidJavaObject.notifications);
	}

	[Fact]
	public void LoadingSceneGoesOnToTheSceneToLoadWithOrWithoutTheAdService()
	{
		StartApp();
		GlobalVariables.sceneToLoad = "S0_MainMenu";
		// With and without an interstitial available, Loading must go on to sceneToLoad and mark
		// the interstitial as finished.
		foreach (bool canPlay in new[] { false, true })
		{
			Transition.canPlayInterstitial = canPlay;
			Transition.interstitialFinished = false;
			Engine.LoadScene(Engine.SceneIndex("Loading"));
			RunUntil(() => Application.loadedLevelName == "S0_MainMenu");
			Assert.True(Transition.interstitialFinished);
		}
	}

	[Fact]
	public void DisableLogFromAndroidSilencesTheLog()
	{
		StartApp();
		// The string "off" is the argument sent through SendMessage to DisableLog.
		GameObject.Find("GlobalVariables").SendMessage("DisableLog", "off");
		Assert.False(Debug.logger.logEnabled);
	}

	[Fact]
	public void QuizHoldsSevenQuestionsOfFourAnswersAndFiveOutcomes()
	{
		// The constructor allocates all arrays, so entries such as answers[6] and solutions[4] can
		// be used at once.
		QuizData quiz = new QuizData();
		quiz.answers[6].weight4 = 3;
		quiz.solutions[4] = new QuizData.Solution { solution = "Dreamer", bottomAverageWeight = 10, topAverageWeight = 14 };
		Assert.Equal(7, quiz.question.Length);
		Assert.Equal(7, quiz.answers.Length);
		Assert.Equal(5, quiz.solutions.Length);
		Assert.Equal(3, quiz.answers[6].weight4);
	}
}
