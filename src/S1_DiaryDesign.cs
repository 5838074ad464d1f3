using UnityEngine;

public class S1_DiaryDesign : PurchaseScene {

	// Set by Trash while a sticker is over it.
	public bool prepareToDeleteSticker;
	public bool nearTrash;

	private static S1_DiaryDesign instance;
	public static S1_DiaryDesign Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(S1_DiaryDesign)) as S1_DiaryDesign;
			}
			return instance;
		}
	}

	void Awake(){
		GlobalVariables.currentModule = "DiaryDesign";
	}
}
