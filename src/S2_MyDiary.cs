/*
 * Scene script of My Diary: Awake records MyDiary as the current module, and the purchase dialogs
 * come from PurchaseScene.
 */
using UnityEngine;

public class S2_MyDiary : PurchaseScene {

	private static S2_MyDiary instance;
	public static S2_MyDiary Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(S2_MyDiary)) as S2_MyDiary;
			}
			return instance;
		}
	}

	void Awake(){
		GlobalVariables.currentModule = "MyDiary";
	}
}
