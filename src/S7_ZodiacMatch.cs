/*
 * Scene script of the zodiac match: Awake records the current module, and StartFadeInSecondPages
 * reveals the second pages with a fade-in animation.
 */
using UnityEngine;

public class S7_ZodiacMatch : PurchaseScene {

	// The match's second pages, shown once the calculation has ended.
	public GameObject secondPages;

	private static S7_ZodiacMatch instance;
	public static S7_ZodiacMatch Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(S7_ZodiacMatch)) as S7_ZodiacMatch;
			}
			return instance;
		}
	}

	void Awake(){
		GlobalVariables.currentModule = "ZodiacMatch";
	}

	/// <summary>
	/// Activated before Play because the Animator of an inactive object does not play.
	/// </summary>
	public void StartFadeInSecondPages(){
		secondPages.SetActive(true);
		secondPages.GetComponent<Animator>().Play("SecondPagesFadeIn");
	}
}
