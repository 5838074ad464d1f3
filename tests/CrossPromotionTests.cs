/*
 * Tests the cross-promotion code. They cover downloads that fail, the fallback to the
 * interstitial's own pictures and links, how offer-wall and interstitial links are opened, and the
 * offer-wall icon that cycles through its built-in textures. Most tests start the app or the menu
 * through GameTest; the icon test builds its single object with Engine.Create.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrossPromotionTests : GameTest
{
	const string InterstitialPicture = "Canvas/PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture";

	[Fact]
	public void FailedDownloadsStillFinishWithoutDataAndNothingIsFilled()
	{
		StartApp();
		// The WWW downloads run on background tasks and can only fail here, because GameTest
		// routes HttpClient through a proxy on the local machine; the wait allows ten seconds.
		RunUntil(() => CrossPromotion.offerwallInitialized && CrossPromotion.interstitialInitialized, 10f);
		Assert.True(CrossPromotion.internetOn);
		Assert.False(CrossPromotion.hasData || CrossPromotion.hasDataInterstitial);
		Assert.Empty(CrossPromotion.ListGamesOfferWall);
		Engine.LoadScene(Engine.SceneIndex("S0_MainMenu"));
		Transform canvas = Find("Canvas");
		CrossPromotion.Instance.InitializeOfferWall(canvas);
		CrossPromotion.Instance.InitializeStartInterstitial();
		// With no data, the start interstitial's RawImage keeps a null texture.
		Assert.Null(Find(InterstitialPicture).GetComponent<RawImage>().texture);
		Assert.Empty(Engine.errors);
		StartApp();
		// A second start loads the intro scene again, yet only one root carries CrossPromotion, so
		// the persistent object is not doubled.
		Assert.Single(Engine.Roots(), root => root.GetComponent<CrossPromotion>() != null);
	}

	[Fact]
	public void InterstitialsFallBackToTheBuiltInOnesWhenAPictureIsMissing()
	{
		StartInMenu();
		CrossPromotion.hasDataInterstitial = true;
		// Flagging data and adding one entry with a texture is not enough: both interstitials
		// below still use the component's own pictures and links.
		CrossPromotion.ListGamesInterstitial.Add(new CrossPromotion.GameInterstitial { appLink = "https://example.com/start", appInterstitial = new Texture2D(4, 4) });
		InterstitialLink link = Find(InterstitialPicture).GetComponent<InterstitialLink>();
		RawImage picture = link.GetComponent<RawImage>();
		CrossPromotion.Instance.InitializeStartInterstitial();
		Assert.Same(link.startInterstitial, picture.texture);
		Assert.Equal(link.startInterstitialLink, link.appLink);
		CrossPromotion.Instance.InitializeExitInterstitial();
		Assert.Same(link.exitInterstitial, picture.texture);
		Assert.Equal(link.exitInterstitialLink, link.appLink);
	}

	[Fact]
	public void LinksOpenTheStorePageOrTheLinkAsItIsOrNothing()
	{
		StartInMenu();
		OfferWallLink row = null;
		Engine.Create(() => row = Scenes.Add<OfferWallLink>("Row"));
		foreach (string link in new[] { "https://play.google.com/store/apps/details?id=com.example.app", "https://example.com/app", "not a link" })
		{
			row.appLink = link;
			row.GetApp();
		}
		Assert.Equal(new[] { "market://details?id=com.example.app", "https://example.com/app" }, Application.openedURLs);

		InterstitialLink picture = Find(InterstitialPicture).GetComponent<InterstitialLink>();
		picture.appLink = string.Empty;
		// An empty link opens nothing but still closes the interstitial popup.
		picture.GetApp();
		Assert.Equal(2, Application.openedURLs.Count);
		Assert.Equal("PopupClose", Find("Canvas/PopUps/PopUpInterstitial").GetComponent<Animator>().state);
		// A market: link and an https link with a query are both opened as given.
		picture.appLink = "market://details?id=com.example.other";
		picture.GetApp();
		Assert.Equal("market://details?id=com.example.other", Application.openedURLs[2]);
		picture.appLink = "https://example.com/start?ref=promo";
		picture.GetApp();
		Assert.Equal(picture.appLink, Application.openedURLs[3]);
	}

	[Fact]
	public void OfferWallIconCyclesTheBuiltInIconsOfflineAndWrapsRound()
	{
		Texture[] icons = { new Texture2D(1, 1), new Texture2D(2, 2) };
		OfferWallIconChanger changer = null;
		Engine.Create(() =>
		{
			changer = Scenes.Add<OfferWallIconChanger>("MoreAppsIcon");
			changer.gameObject.AddComponent<RawImage>();
			changer.listOfIcons = icons;
			// Each icon is shown for a tenth of a second, so both changes come well inside
			// RunUntil's five seconds; the second change proves the index wraps back to the first
			// icon.
			changer.timePeriodOfChange = 0.1f;
		});
		RawImage image = changer.GetComponent<RawImage>();
		Engine.Frame();
		Assert.Same(icons[0], image.texture);
		RunUntil(() => image.texture == icons[1]);
		RunUntil(() => image.texture == icons[0]);
	}
}
