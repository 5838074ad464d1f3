using UnityEngine;

/// <summary>
/// The screen transition between scenes. Loading reads whether an interstitial may play during it
/// and marks the ad step finished.
/// </summary>
public class Transition : MonoBehaviour {

	public static bool canPlayInterstitial = false;

	public static bool interstitialFinished = false;
}
