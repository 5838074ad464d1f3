using UnityEngine;

public class S3_SelfieDiary : PurchaseScene {

	// Set by Trash while a sticker is over it.
	public bool prepareToDeleteSticker;

	private static S3_SelfieDiary instance;
	public static S3_SelfieDiary Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(S3_SelfieDiary)) as S3_SelfieDiary;
			}
			return instance;
		}
	}

	void Awake(){
		GlobalVariables.currentModule = "SelfieDiary";
	}
}
