/*
 * Loads the scene named _Splash when LoadSpashScreen is called.
 */
using UnityEngine;

public class IntroLoading : MonoBehaviour {

	public void LoadSpashScreen(){
		Application.LoadLevel("_Splash");
	}
}
