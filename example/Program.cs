// The start: the player loads the intro scene, its animation asks for the splash, and frames run
// until the main menu is up; then the app is quit.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
Engine.LoadScene(0);
Console.WriteLine("== scene " + Application.loadedLevelName + ", launch " + PlayerPrefs.GetInt("appStartedNumber"));
SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("== scene " + scene.name);
Engine.Frame();
GameObject.Find("IntroLoading").SendMessage("LoadSpashScreen");

float shown = -1f;
bool loaded = Engine.RunUntil(() =>
{
	Image bar = GameObject.Find("ProgressBarFill")?.GetComponent<Image>();
	if (bar != null && bar.fillAmount != shown)
		Console.WriteLine("progress bar " + (shown = bar.fillAmount).ToString("0.00"));
	return Application.loadedLevelName == "S0_MainMenu";
}, 60f);
Engine.Run(1f);
Console.WriteLine("cross promotion: " + CrossPromotion.ListGamesOfferWall.Count + " apps on the offer wall, "
	+ CrossPromotion.ListGamesInterstitial.Count + " interstitial pictures downloaded");

Engine.Quit();
Console.WriteLine("== quit; pending notifications:");
foreach (var notification in AndroidJavaObject.notifications)
	Console.WriteLine(notification.Key + " in " + notification.Value.delay + " s: " + notification.Value.text);
return loaded ? 0 : 1;
