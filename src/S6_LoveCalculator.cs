/*
 * Scene script of the love calculator: Awake records LoveCalculator as the current module;
 * purchases go through PurchaseScene.
 */
using UnityEngine;

public class S6_LoveCalculator : PurchaseScene {

	private static S6_LoveCalculator instance;
	public static S6_LoveCalculator Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(S6_LoveCalculator)) as S6_LoveCalculator;
			}
			return instance;
		}
	}

	void Awake(){
		GlobalVariables.currentModule = "LoveCalculator";
	}
}
