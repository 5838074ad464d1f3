/*
 * These tests check that cross promotion and native ads use content served by a local test server.
 * Each test writes XML descriptions and PNG headers into its own temporary folder. It then calls
 * Serve and starts the app, so the promotion code's requests go through that server acting as the
 * proxy. Serve must come after the files are written. It changes the process-wide default proxy
 * and the current user's trusted roots. Dispose runs the base cleanup first and then removes the
 * certificate again.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using AudienceNetwork;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Cross promotion and ad images downloaded from the promotion server's replacement.</summary>
public class PromotionServerTests : GameTest
{
	/// <summary>
	/// Relative prefix for the Android promotion content. The offer wall, icon and interstitial
	/// paths below are all built from it.
	/// </summary>
	const string Android = "content/CrossPromotionUnity/Android/";
	/// <summary>
	/// xUnit creates a new instance for every test, so each test gets a fresh temporary directory
	/// and sees no files left by another test.
	/// </summary>
	readonly string folder = Directory.CreateTempSubdirectory("promo").FullName;

	/// <summary>
	/// Encodes the text as UTF-8 and hands it to WriteBytes.
	/// </summary>
	void Write(string path, string text) { WriteBytes(path, System.Text.Encoding.UTF8.GetBytes(text)); }

	void WriteBytes(string path, byte[] bytes)
	{
		// Creates any missing parent folders first, because File.WriteAllBytes fails when the
		// directory doesn't exist. Nested paths such as icons/ or interstitial/Landscape/ depend
		// on this.
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, path)));
		File.WriteAllBytes(Path.Combine(folder, path), bytes);
	}

	/// <summary>The start of a PNG: its signature and the header with the size.</summary>
	static byte[] Png(int width, int height)
	{
		// Width and height are cast to byte, so only sizes below 256 come back unchanged. The
		// assertions later compare texture widths against these same numbers, for example 16 for
		// Png(16, 9).
		byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, (byte)width, 0, 0, 0, (byte)height, 8, 6, 0, 0, 0 };
		return png;
	}

	/// <summary>The server, reached as the proxy, with its certificate trusted until the test ends.</summary>
	WebApplication Serve()
	{
		// Port 0 lets the operating system choose a free port. The actual address is read back
		// from server.Urls.
		WebApplication server = PromoServer.Start(folder, "http://127.0.0.1:0");
		HttpClient.DefaultProxy = new WebProxy("http://" + new System.Uri(server.Urls.First()).Authority);
		// Adds the server's certificate to the current user's trusted roots so HTTPS requests
		// through the proxy can validate. Dispose removes it.
		Trust((roots, certificate) => roots.Add(certificate));
		return server;
	}

	/// <summary>
	/// Opens the current user's Root store for writing and passes the callback a freshly loaded
	/// copy of the server certificate. The store is disposed when the callback returns.
	/// </summary>
	static void Trust(System.Action<X509Store, X509Certificate2> change)
	{
		using X509Store roots = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
		roots.Open(OpenFlags.ReadWrite);
		change(roots, X509CertificateLoader.LoadCertificate(PromoServer.Certificate.RawData));
	}

	public override void Dispose()
	{
		// The base cleanup runs before the certificate is taken out of the root store.
		base.Dispose();
		Trust((roots, certificate) => roots.Remove(certificate));
	}

	/// <summary>
	/// Builds one offer wall entry. The id is appended to the store link, and icon names a file
	/// under icons/ without its .png extension, for example "diary" for icons/diary.png.
	/// </summary>
	static string App(string name, string id, string icon)
	{
		return "<app><name>" + name + "</name><link>https://play.google.com/store/apps/details?id=" + id + "</link><icon>" + icon + "</icon></app>";
	}

	[Fact]
	public void DownloadedAppsFillTheOfferWallInterstitialsAndIcon()
	{
		// Only Pony Salon is expected to survive. One entry uses the app's own
		// GlobalVariables.applicationID, and "lost" has no icon file written, so both are expected
		// to be dropped.
		Write(Android + "offerwall.xml", "<xml>" + App("Pony Salon", "com.example.pony", "Pony Salon")
			+ App("Dear Diary", GlobalVariables.applicationID, "diary") + App("Lost Icon", "com.example.lost", "lost") + "</xml>");
		WriteBytes(Android + "icons/Pony Salon.png", Png(3, 3));
		WriteBytes(Android + "icons/diary.png", Png(4, 4));
		Write(Android + "interstitial.xml", "<xml><appStart><link>https://example.com/start</link><interstitial>start</interstitial></appStart>"
			+ "<appExit><link>https://example.com/exit</link><interstitial>exit</interstitial></appExit></xml>");
		// The start and exit pictures have different widths, 16 and 9, so the assertions below can
		// tell which picture is shown.
		WriteBytes(Android + "interstitial/Landscape/start.png", Png(16, 9));
		WriteBytes(Android + "interstitial/Landscape/exit.png", Png(9, 16));
		using WebApplication server = Serve();

		StartApp();
		// The initialized flags become true even when a fetch yields nothing (see the next test),
		// so the data flags are checked separately.
		RunUntil(() => CrossPromotion.offerwallInitialized && CrossPromotion.interstitialInitialized, 20f);
		Assert.True(CrossPromotion.hasData && CrossPromotion.hasDataInterstitial);
		CrossPromotion.GameOfferWall app = Assert.Single(CrossPromotion.ListGamesOfferWall);
		Assert.Equal("Pony Salon", app.appName);
		// The width of 3 comes from Png(3, 3) written for icons/Pony Salon.png.
		Assert.Equal(3, app.appIcon.width);

		Engine.LoadScene(Engine.SceneIndex("S0_MainMenu"));
		Transform canvas = Find("Canvas"), row = null;
		ScrollRect content = null;
		// Builds the offer wall popup under Canvas/PopUps by name. The row template carries
		// OfferWallLink and the IconMask/Icon and TextBG/Name children that InitializeOfferWall
		// fills.
		Engine.Create(() =>
		{
			Transform holder = Scenes.Add("ContentHolder", Scenes.Add("Body", Scenes.Add("AnimationHolder", Scenes.Add("PopUpCrossPromotionOfferWall", canvas.Find("PopUps")))));
			content = Scenes.Add<ScrollRect>("ContentBg", holder);
			row = Scenes.Add<OfferWallLink>("Row", Scenes.Add("ScrollView", content.transform)).transform;
			Scenes.Add<RawImage>("Icon", Scenes.Add("IconMask", row));
			Scenes.Add<Text>("Name", Scenes.Add("TextBG", row));
		});
		CrossPromotion.Instance.InitializeOfferWall(canvas);
		// Assert.Same requires the very texture object loaded for the app, not a copy.
		Assert.Same(app.appIcon, row.Find("IconMask/Icon").GetComponent<RawImage>().texture);
		Assert.Equal("Pony Salon", row.Find("TextBG/Name").GetComponent<Text>().text);
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.pony", row.GetComponent<OfferWallLink>().appLink);
		// A vertical normalized position of 1 is the top of the scroll view.
		Assert.Equal(1f, content.verticalNormalizedPosition);

		// The interstitial popup is found in the loaded main menu scene rather than built by the
		// test.
		InterstitialLink picture = canvas.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>();
		CrossPromotion.Instance.InitializeStartInterstitial();
		// A width of 16 identifies start.png and 9 identifies exit.png. Each call must also switch
		// the link.
		Assert.Equal((16, "https://example.com/start"), (picture.GetComponent<RawImage>().texture.width, picture.appLink));
		CrossPromotion.Instance.InitializeExitInterstitial();
		Assert.Equal((9, "https://example.com/exit"), (picture.GetComponent<RawImage>().texture.width, picture.appLink));

		OfferWallIconChanger changer = null;
		Engine.Create(() => changer = Scenes.Add<OfferWallIconChanger>("MoreAppsIcon", canvas));
		// The RawImage is added only after Create returns, and a frame runs before the check. The
		// icon is therefore expected to be applied during that frame.
		changer.gameObject.AddComponent<RawImage>();
		Engine.Frame();
		Assert.Same(app.appIcon, changer.GetComponent<RawImage>().texture);
	}

	[Fact]
	public void BodiesThatAreNotXmlEndTheFetchesWithoutData()
	{
		// An unclosed HTML page and a plain-text body stand for sign-in pages. Both fetches must
		// still finish, with neither data flag set.
		Write(Android + "offerwall.xml", "<html><body>Sign in to this network");
		Write(Android + "interstitial.xml", "Sign in to this network");
		using WebApplication server = Serve();
		StartApp();
		RunUntil(() => CrossPromotion.offerwallInitialized && CrossPromotion.interstitialInitialized, 10f);
		Assert.False(CrossPromotion.hasData || CrossPromotion.hasDataInterstitial);
	}

	[Fact]
	public void NativeAdImagesReachTheAdOnGUI()
	{
		// These files sit at the folder root, not under the Android prefix. They match the
		// /ads/... paths of the image URLs given to the native ad below.
		WriteBytes("ads/icon.png", Png(5, 5));
		WriteBytes("ads/cover.png", Png(12, 6));
		WriteBytes("ads/choices.png", Png(2, 2));
		using WebApplication server = Serve();
		FacebookNativeAd ad = MenuAd();
		// The fill registered under the ad's placement ID is the ad LoadAd receives. Its three
		// image URLs are answered through the proxy.
		NativeAd.fills[ad.placementID] = new NativeAd(ad.placementID)
		{
			Title = "Pony Salon", IconImageURL = "https://promo.example/ads/icon.png",
			CoverImageURL = "https://promo.example/ads/cover.png", AdChoicesImageURL = "https://promo.example/ads/choices.png",
		};
		ad.LoadAd();
		// The AdChoices component receives the ad object itself rather than a sprite, so its
		// nativeAd field is what the test waits on.
		RunUntil(() => ad.iconImage.sprite != null && ad.coverImage.sprite != null && ad.transform.Find("Ad/AdChoices").GetComponent<AdChoices>().nativeAd != null);
		Assert.Equal(5, ad.iconImage.sprite.texture.width);
		Assert.Equal(12, ad.coverImage.sprite.texture.width);
	}
}
