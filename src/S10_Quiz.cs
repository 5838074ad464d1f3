/*
 * Records the quiz as the current module on Awake and closes the quiz's interface popup after a
 * delay.
 */
using UnityEngine;

public class S10_Quiz : MonoBehaviour {

	// The quiz's interface popup.
	public Animator interfacePopup;

	private static S10_Quiz instance;
	public static S10_Quiz Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(S10_Quiz)) as S10_Quiz;
			}
			return instance;
		}
	}

	void Awake(){
		GlobalVariables.currentModule = "Quiz";
	}

	/// <summary>
	/// Invoke looks up CloseInterfacePopup by its name string, so renaming that method stops the
	/// close.
	/// </summary>
	public void CloseQuizInterfacePopup(float delay){
		Invoke("CloseInterfacePopup", delay);
	}

	void CloseInterfacePopup(){
		interfacePopup.Play("PopupClose");
	}
}
