/*
 * These tests drive the purchase flow by sending store callbacks as strings to the store bridge
 * object. A purchase payload is "product#code": code 0 grants the product, and the nonzero code
 * tried here grants nothing. A price list is "!"-separated "product#price#owned" entries, where
 * owned "true" restores a purchase. The checks cover flags, stored prefs, shop buttons, sounds and
 * the text dialog.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
	/// <summary>
	/// Calls the named method on the bridge object through SendMessage, with the raw string as its
	/// argument.
	/// </summary>
	static void Store(string message, string value)
	{
		GameObject.Find("ZenvirixAndroidInApps").SendMessage(message, value);
	}

	[Fact]
	public void BuyingBeforeTheStoreIsReadyShowsTheProblemAndTheStoreAnswersUnpaid()
	{
		StartInMenu();
		// Before OnInAppLoad has reported readiness, buying opens the problem dialog and plays the
		// locked sound instead of starting a purchase.
		ZenvirixAndroidInApps.Instance.BuyInApp("remove_ads");
		Assert.True(TextDialog.gameObject.activeSelf);
		Assert.Equal(LanguageManager.inAppProblem, DialogText("Header"));
		Assert.Equal(LanguageManager.thisInAppPurchaseInNotAvailable, DialogText("Body"));
		Assert.Equal("PopupOpen", TextDialog.GetComponent<Animator>().state);
		Assert.Equal(EscapeButtonManager.LocationType.CustomPopup, EscapeButtonManager.Instance.currentLocation);
		Assert.Equal(1, SoundManager.Instance.locked.plays);

		TextDialog.gameObject.SetActive(false);
		// "1#0" is the readiness report that sets canBuyInApp.
		Store("OnInAppLoad", "1#0");
		Assert.True(ZenvirixAndroidInApps.canBuyInApp);
		ZenvirixAndroidInApps.Instance.BuyInApp("remove_ads");
		// The answer names another product and carries code -1005, so nothing is granted and no
		// dialog opens.
		Store("InAppBought", "unlock_all#-1005");
		Assert.False(GlobalVariables.removeAdsBought || GlobalVariables.unlockAllBought);
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAdsBought"));
		Assert.False(TextDialog.gameObject.activeSelf);
		Assert.Empty(Engine.errors);
	}

	/// <summary>
	/// The arguments are the product, its pref key, its static flag, its shop button index and the
	/// slots it adds: small 4/10, medium 5/50, large 6/100.
	/// </summary>
	[Theory]
	[InlineData("small_slots_pack", "SmallPackBought", "smallPackBought", 4, 10)]
	[InlineData("medium_slots_pack", "MediumPackBought", "mediumPackBought", 5, 50)]
	[InlineData("large_slots_pack", "LargePackBought", "largePackBought", 6, 100)]
	public void SlotsPackAddsItsSlotsAndTellsThePlayer(string product, string key, string flag, int button, int slots)
	{
		StartInMenu();
		// Starting from 5 shows the pack adds to the current count, for example 5 + 50 = 55 for
		// the medium pack.
		GlobalVariables.unlockedExtraSlots = 5;
		Store("InAppBought", product + "#0");
		Assert.Equal(5 + slots, GlobalVariables.unlockedExtraSlots);
		Assert.Equal(5 + slots, PlayerPrefs.GetInt("UnlockedExtraSlots"));
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		// Reads the static flag named by the theory data through reflection.
		Assert.True((bool)typeof(GlobalVariables).GetField(flag).GetValue(null));
		Assert.False(Shop.Instance.buyButtons[button].interactable);
		Assert.Equal(1, SoundManager.Instance.inAppBought.plays);
		Assert.Equal(LanguageManager.congratulations, DialogText("Header"));
		// The body is the slot count, a space and the localized word, for example "10 " +
		// newSlots.
		Assert.Equal(slots + " " + LanguageManager.newSlots, DialogText("Body"));
	}

	[Fact]
	public void RemoveAdsTakesTheSceneAdsAwayAndInTheIntroOnlySetsTheFlags()
	{
		StartApp();
		// StartApp leaves the app in the intro, where remove_ads must only set the flag and raise
		// no errors while the shop and ads are absent.
		Store("InAppBought", "remove_ads#0");
		Assert.True(GlobalVariables.removeAdsBought);
		Assert.Empty(Engine.errors);

		// The flag is cleared so that a second purchase, made in the main menu, can be observed.
		GlobalVariables.removeAdsBought = false;
		Engine.LoadScene(Engine.SceneIndex("S0_MainMenu"));
		GlobalVariables.showZenvirixBanner = true;
		Store("InAppBought", "remove_ads#0");
		Assert.True(GlobalVariables.removeAdsBought);
		Assert.False(GlobalVariables.showZenvirixBanner);
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAdsBought"));
		Assert.False(Shop.Instance.buyButtons[1].interactable);
		// The main menu's native ad must be hidden, in addition to the banner flag being cleared.
		Assert.False(Find(MenuNativeAdPath).gameObject.activeSelf);
		Assert.Equal(LanguageManager.removeAds, DialogText("Body"));
		Assert.Equal(1, SoundManager.Instance.inAppBought.plays);
	}

	[Fact]
	public void UnlockAllAndTheSpecialOfferUnlockEverything()
	{
		StartInMenu();
		Store("InAppBought", "unlock_all#0");
		Assert.True(GlobalVariables.unlockAllBought);
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockAllBought"));
		Assert.False(Shop.Instance.buyButtons[2].interactable);
		Assert.Equal(LanguageManager.unlockAll, DialogText("Body"));

		Store("InAppBought", "unlock_all_plus_unlimited_slots#0");
		Assert.True(GlobalVariables.specialOfferBought);
		Assert.Equal(1, PlayerPrefs.GetInt("SpecialOfferBought"));
		// The special offer stores -1000 extra slots.
		Assert.Equal(-1000, PlayerPrefs.GetInt("UnlockedExtraSlots"));
		Assert.Equal(LanguageManager.unlockAll + "\n" + LanguageManager.unlimitedSlots, DialogText("Body"));
		Store("InAppBought", "small_slots_pack#0");
		// A later pack purchase leaves the -1000 unchanged instead of adding 10.
		Assert.Equal(-1000, GlobalVariables.unlockedExtraSlots);
	}

	[Fact]
	public void PricesReachTheShopAndBoughtItemsAreRestoredOnce()
	{
		StartApp();
		string prices = "remove_ads#$1.99#true!unlock_all#$2.99#false!small_slots_pack#$0.99#true!medium_slots_pack#$1.49#false!large_slots_pack#$2.49#false!unlock_all_plus_unlimited_slots#$3.99#false";
		Store("PriceForAllInApps", prices);
		// The same list is sent twice. Restoring must happen once, so the small pack's 10 slots
		// are not counted twice, which would give 20.
		Store("PriceForAllInApps", prices);
		Assert.Equal(new[] { "$1.99", "$2.99", "$0.99", "$1.49", "$2.49", "$3.99" },
			new[] { Shop.price_RemoveAds, Shop.price_UnlockAll, Shop.price_SmallSlotsPack, Shop.price_MediumSlotsPack, Shop.price_LargeSlotsPack, Shop.price_specialOffer });
		Assert.Equal(prices, ZenvirixAndroidInApps.inAppsPrices);
		Assert.True(GlobalVariables.removeAdsBought && GlobalVariables.smallPackBought);
		Assert.False(GlobalVariables.unlockAllBought || GlobalVariables.mediumPackBought);
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAdsBought"));
		// The 10 comes from the single restored small pack. The medium pack marked false adds
		// nothing.
		Assert.Equal(10, GlobalVariables.unlockedExtraSlots);
		Assert.Equal(1, PlayerPrefs.GetInt("SmallPackBought"));
	}
}
