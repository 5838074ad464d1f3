/*
 * Tests FacebookNativeAd. With no fill for its placement, child 1 is shown with the built-in
 * texts; with a fill in NativeAd.fills, child 0 shows that ad's texts. Once removeAdsBought is
 * set, no load or show call makes anything visible.
 */
using System.Reflection;
using AudienceNetwork;
using UnityEngine;
using Xunit;

public class NativeAdTests : GameTest
{
	static bool Shown(FacebookNativeAd ad, int child) { return ad.transform.GetChild(child).gameObject.activeSelf; }

	[Fact]
	public void AdOfItsPlacementIsShownElseTheDualAdStandsIn()
	{
		FacebookNativeAd ad = MenuAd();
		ad.LoadAd();
		Assert.True(Shown(ad, 1));
		Assert.False(Shown(ad, 0));
		Assert.Equal("More Apps", ad.title.text);
		Assert.Equal("Install", ad.callToAction.text);
		// The private field is read by reflection so the test can check that the second LoadAd
		// destroys the first ad, which the implicit bool then reports as false.
		NativeAd first = (NativeAd)typeof(FacebookNativeAd).GetField("nativeAd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ad);

		NativeAd.fills[ad.placementID] = new NativeAd(ad.placementID) { Title = "Pony Salon", CallToAction = "Play" };
		ad.LoadAd();
		Assert.False(first);
		Assert.True(Shown(ad, 0));
		Assert.False(Shown(ad, 1));
		Assert.Equal("Pony Salon", ad.title.text);
		Assert.Equal("Play", ad.callToAction.text);

		ad.CancelAndDisable();
		Assert.False(Shown(ad, 0) || Shown(ad, 1));
		ad.GoToMarket();
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Assert.Single(Application.openedURLs));
		ad.RemoveAdCompletly();
		Assert.False(ad.gameObject.activeSelf);
	}

	[Fact]
	public void NothingLoadsOrShowsOnceAdsAreRemoved()
	{
		FacebookNativeAd ad = MenuAd();
		NativeAd.fills[ad.placementID] = new NativeAd(ad.placementID) { Title = "Pony Salon" };
		GlobalVariables.removeAdsBought = true;
		ad.LoadAd();
		ad.LoadAdWithDelay(0f);
		ad.HideNativeAd();
		ad.ShowNativeAd();
		Engine.Run(0.2f);
		Assert.False(Shown(ad, 0) || Shown(ad, 1));
		Assert.Equal(string.Empty, ad.title.text);
	}
}
