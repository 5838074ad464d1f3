using UnityEngine;

public class S4_DreamDiary : PurchaseScene {

	// Set by Trash while a sticker or dream sign is over it; the dream sign is the one to delete.
	public bool prepareToDeleteSticker;
	public GameObject dreamSignToDelete;

	private static S4_DreamDiary instance;
	public static S4_DreamDiary Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(S4_DreamDiary)) as S4_DreamDiary;
			}
			return instance;
		}
	}

	void Awake(){
		GlobalVariables.currentModule = "DreamDiary";
	}
}
