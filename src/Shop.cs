using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop panel: the store's prices and the buy buttons.
/// </summary>
public class Shop : MonoBehaviour {

	public static string price_RemoveAds = string.Empty;
	public static string price_UnlockAll = string.Empty;
	public static string price_SmallSlotsPack = string.Empty;
	public static string price_MediumSlotsPack = string.Empty;
	public static string price_LargeSlotsPack = string.Empty;
	public static string price_specialOffer = string.Empty;

	/// <summary>
	/// Buy buttons by the index DisableButton takes: 1 remove ads, 2 unlock all, 4, 5 and 6 the
	/// small, medium and large slots packs.
	/// </summary>
	public Button[] buyButtons;

	private static Shop instance;
	public static Shop Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(Shop)) as Shop;
			}
			return instance;
		}
	}

	/// <summary>
	/// The bought item's button stops taking taps.
	/// </summary>
	public void DisableButton(int index){
		buyButtons[index].interactable = false;
	}
}
