// The host's part of the game: the scenes of the build list, laid out as code since the scene
// files are the engine's. Each creates its objects with the fields the editor would have set.
using System.Reflection;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Create, so every field set here is in place before any Awake,
/// and scripts are woken only on objects active in the hierarchy when the builder returns.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// A scene's position here is its build index: Program loads index 0, the intro, first, and
	/// Engine.SceneIndex maps a name back to its position.
	/// </summary>
	public static readonly string[] buildList = { "IntroLoading", "_Splash", "S0_MainMenu", "Loading" };

	/// <summary>
	/// AddScene replaces a scene of the same name, so registering twice still leaves four entries
	/// in this order.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene(buildList[0], Intro);
		Engine.AddScene(buildList[1], Splash);
		Engine.AddScene(buildList[2], MainMenu);
		Engine.AddScene(buildList[3], Loading);
	}

	/// <summary>A new object under a parent (or a root), with one component.</summary>
	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		return Add(name, parent, active).gameObject.AddComponent<T>();
	}

	/// <summary>
	/// A null parent makes a root, and a non-persistent root is destroyed on the next scene load;
	/// an object made inactive keeps its whole subtree inactive in the hierarchy.
	/// </summary>
	public static Transform Add(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.SetActive(active);
		return go.transform;
	}

	static void MainCamera()
	{
		Camera camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
	}

	static void Intro()
	{
		Add<IntroLoading>("IntroLoading");
		Add<ZenvirixCMS>("ZenvirixCMS");
		Add<GlobalVariables>("GlobalVariables");
		SoundManager sound = Add<SoundManager>("SoundManager");
		// Every public AudioSource field of SoundManager gets a child object of the same name
		// holding a new AudioSource, assigned back through reflection.
		foreach (FieldInfo clip in typeof(SoundManager).GetFields())
			if (clip.FieldType == typeof(AudioSource))
				clip.SetValue(sound, Add<AudioSource>(clip.Name, sound.transform));
		LanguageManager language = Add<LanguageManager>("LanguageManager");
		language.normalFont = new Font("Normal");
		language.titlesFont = new Font("Titles");
		language.universalFont = new Font("Universal");
		language.contentFont = new Font("Content");
		Add<CrossPromotion>("CrossPromotion");
		FakeLoading fakeLoading = Add<FakeLoading>("FakeLoading");
		// Created inactive, so the popup and its two children stay hidden until something
		// activates it.
		Transform popup = Add("FakeLoadingPopup", fakeLoading.transform, false);
		Add("Background", popup);
		Add("LoadingIcon", popup);
		Add<ZenvirixAndroidInApps>("ZenvirixAndroidInApps");
		Add<TimerTick>("TimerTick");
		Add<NotifficationsManager>("NotifficationsManager");
		MainCamera();
	}

	static void Splash()
	{
		// Starts at zero; Program polls this component's fillAmount and prints each new value.
		Add<Image>("ProgressBarFill").fillAmount = 0f;
		Add<Splash>("Splash");
		MainCamera();
	}

	/// <summary>
	/// Gives the name/Text layout that OpenTextDialog looks up as AnimationHolder/Header/Text and
	/// AnimationHolder/Body/Text.
	/// </summary>
	static Text Dialog(Transform parent, string name)
	{
		return Add<Text>("Text", Add(name, parent));
	}

	static void MainMenu()
	{
		// OpenTextDialog finds PopUps by name and ClosePopup reaches it through Canvas, so both
		// names and this nesting must stay.
		Transform popUps = Add("PopUps", Add("Canvas"));
		// Inactive until OpenTextDialog activates it and plays PopupOpen.
		Animator textDialog = Add<Animator>("TextDialogPopup1", popUps, false);
		Transform holder = Add("AnimationHolder", textDialog.transform);
		Dialog(holder, "Header");
		Dialog(holder, "Body");
		Transform interstitial = Add<Animator>("PopUpInterstitial", popUps, false).transform;
		Transform content = Add("ContentHolder", Add("Body", Add("AnimationHolder", interstitial)));
		InterstitialLink picture = Add<InterstitialLink>("InterstitialPicture", content);
		picture.gameObject.AddComponent<RawImage>();
		picture.startInterstitial = new Texture2D(1280, 720) { name = "BuiltInStartInterstitial" };
		picture.exitInterstitial = new Texture2D(1280, 720) { name = "BuiltInExitInterstitial" };
		picture.startInterstitialLink = "https://play.google.com/store/apps/details?id=com.example.start";
		picture.exitInterstitialLink = "https://play.google.com/store/apps/details?id=com.example.exit";

		Animator diary = Add<Animator>("Diary");
		diary.gameObject.AddComponent<AnimEvents>();
		Add<Animator>("DiaryTop", diary.transform);
		// CategoriesHolder starts inactive, so the native ad below it is not woken until the
		// holder is activated.
		Transform categories = Add<Animator>("CategoriesHolder", diary.transform, false).transform;
		Add("ButtonsHolder", diary.transform, false);
		FacebookNativeAd nativeAd = Add<FacebookNativeAd>("NativeAdHolder", Add("8_More Apps", categories));
		nativeAd.placementID = "menu_native_ad";
		nativeAd.dualAd = true;
		nativeAd.hasCoverImage = true;
		Transform ad = Add("Ad", nativeAd.transform, false);
		Add("DualAd", nativeAd.transform, false);
		nativeAd.title = Add<Text>("Title", ad);
		nativeAd.callToAction = Add<Text>("CallToAction", ad);
		nativeAd.callToActionButton = nativeAd.callToAction.gameObject.AddComponent<Button>();
		nativeAd.iconImage = Add<Image>("Icon", ad);
		nativeAd.coverImage = Add<Image>("Cover", ad);
		nativeAd.dualAdDefaultTitle = "More Apps";
		// adChoices is not public, so it is set by reflection.
		typeof(FacebookNativeAd).GetField("adChoices", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(nativeAd, Add<AdChoices>("AdChoices", ad));

		S0_MainMenu menu = Add<S0_MainMenu>("S0_MainMenu");
		menu.diaryAnimator = diary;
		// RemoveAdsBought walks this array to remove each ad.
		menu.nativeAds = new[] { nativeAd };
		Shop shop = Add<Shop>("Shop");
		// Seven slots keep Shop.DisableButton's indices 1, 2, 4, 5 and 6 in range; slots 0 and 3
		// are filled too.
		shop.buyButtons = new Button[7];
		for (int i = 0; i < shop.buyButtons.Length; i++)
			shop.buyButtons[i] = Add<Button>("BuyButton" + i, shop.transform);
		Add<EscapeButtonManager>("EscapeButtonManager");
		MainCamera();
	}

	static void Loading()
	{
		Add<Loading>("Loading");
		MainCamera();
	}
}
