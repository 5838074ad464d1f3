/*
 * Scene script of the friendship diary: Awake records the current module, and TurnOffDiary hides
 * the diary object once its closing animation ends.
 */
using UnityEngine;

public class S5_FriendshipDiary : PurchaseScene {

	/// <summary>
	/// The object TurnOffDiary deactivates; it must be assigned first.
	/// </summary>
	public GameObject friendshipDiary;

	private static S5_FriendshipDiary instance;
	public static S5_FriendshipDiary Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(S5_FriendshipDiary)) as S5_FriendshipDiary;
			}
			return instance;
		}
	}

	void Awake(){
		GlobalVariables.currentModule = "FriendshipDiary";
	}

	/// <summary>
	/// Called when the diary's closing animation has ended.
	/// </summary>
	public void TurnOffDiary(){
		friendshipDiary.SetActive(false);
	}
}
