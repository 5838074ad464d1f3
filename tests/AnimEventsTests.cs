/*
 * Each test sends animation-event messages by name to menu and module objects and checks what each
 * one changes: animator states, active flags, sound play counts, the new-modules dialog and the
 * level that gets loaded. Every test starts a new app through GameTest and then either loads the
 * menu or builds a small scene. It calls SendMessage directly instead of playing animations, and
 * runs frames with RunUntil where a result only shows up later.
 */
using UnityEngine;
using Xunit;

public class AnimEventsTests : GameTest
{
	[Fact]
	public void DiaryEventsTurnTheMenuPagesFadeInTheAdAndTellOfNewModules()
	{
		StartInMenu();
		GameObject diary = GameObject.Find("Diary");
		diary.SendMessage("PageFlip");
		// GameTest's Find walks names down from a root and also reaches inactive objects, unlike
		// GameObject.Find, which returns only active ones.
		Assert.Equal("DiaryPageFlip", Find("Diary/DiaryTop").GetComponent<Animator>().state);
		Assert.True(Find("Diary/CategoriesHolder").gameObject.activeSelf && Find("Diary/ButtonsHolder").gameObject.activeSelf);
		diary.SendMessage("AllowPageTurning");
		Assert.True(S0_MainMenu.Instance.allowPageTurning);
		Assert.False(diary.GetComponent<Animator>().enabled);

		diary.SendMessage("FadeInCategories");
		Assert.Equal("CategoriesFadeIn", Find("Diary/CategoriesHolder").GetComponent<Animator>().state);
		Transform nativeAd = Find(MenuNativeAdPath);
		// The ad's second child is still off right after FadeInCategories and turns on in a later
		// frame; RunUntil fails the test if that takes more than five seconds.
		Assert.False(nativeAd.GetChild(1).gameObject.activeSelf);
		RunUntil(() => nativeAd.GetChild(1).gameObject.activeSelf);

		diary.SendMessage("Play_PageTurning");
		diary.SendMessage("Play_ItemUnlocked");
		// plays counts each AudioSource.Play call, so a count of one for each sound means each
		// message played its clip once.
		Assert.Equal(1, SoundManager.Instance.pageTurning.plays);
		Assert.Equal(1, SoundManager.Instance.itemUnlocked.plays);

		diary.SendMessage("CheckForNewModulesNotification");
		// One frame is not enough for the dialog to appear; it only shows after further frames.
		Engine.Frame();
		Assert.False(TextDialog.gameObject.activeSelf);
		RunUntil(() => TextDialog.gameObject.activeSelf);
		Assert.Equal(LanguageManager.newFeature, DialogText("Header"));
		Assert.Equal("Kiss Meter\nMemories\nQuiz", DialogText("Body"));
		// The notice is shown once: both the flag and the preference are cleared, so the second
		// check below leaves the dialog closed.
		Assert.False(GlobalVariables.newModulesNotification || PlayerPrefs.HasKey("NewModulesNotif"));
		S0_MainMenu.Instance.ClosePopup("TextDialogPopup1");
		Assert.Equal("PopupClose", TextDialog.GetComponent<Animator>().state);
		Assert.Equal(EscapeButtonManager.LocationType.MainMenu, EscapeButtonManager.Instance.currentLocation);
		// Animator.Play only records the PopupClose state and plays nothing, so no end of an
		// animation hides the dialog; the test hides it by hand.
		TextDialog.gameObject.SetActive(false);
		S0_MainMenu.Instance.CheckForNewModulesNotification();
		Assert.False(TextDialog.gameObject.activeSelf);

		diary.SendMessage("ClosePopup");
		Assert.Equal("PopupClose", diary.GetComponent<Animator>().state);
		Assert.Equal(1, SoundManager.Instance.buttonClick.plays);
		// TransitionONfinished leads to the Loading level over later frames, not at once.
		diary.SendMessage("TransitionONfinished");
		RunUntil(() => Application.loadedLevelName == "Loading");
		// LogError adds to Engine.errors, and SendMessage logs an error when no component has the
		// method, so an empty list also shows that every message found a receiver.
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void CategoriesFadeInWithoutTheAdOnceAdsAreRemoved()
	{
		StartInMenu();
		// The menu is already up when this flag is set, so it must be read when the categories
		// fade in.
		GlobalVariables.removeAdsBought = true;
		GameObject.Find("Diary").SendMessage("FadeInCategories");
		Engine.Run(0.5f);
		Transform nativeAd = Find(MenuNativeAdPath);
		Assert.False(nativeAd.GetChild(0).gameObject.activeSelf || nativeAd.GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void ModuleEventsTurnObjectsOffAndShowTheZodiacSecondPages()
	{
		StartApp();
		GameObject events = null, friendshipDiary = null, secondPages = null;
		Engine.Create(() =>
		{
			S5_FriendshipDiary friendship = Scenes.Add<S5_FriendshipDiary>("S5_FriendshipDiary");
			friendship.friendshipDiary = friendshipDiary = Scenes.Add("FriendshipDiary").gameObject;
			S7_ZodiacMatch zodiac = Scenes.Add<S7_ZodiacMatch>("S7_ZodiacMatch");
			zodiac.secondPages = secondPages = Scenes.Add<Animator>("SecondPages", null, false).gameObject;
			// Events is created under a new Transition object; TransitionOFFfinished and
			// TurnOffParentObject act on that parent below.
			events = Scenes.Add<AnimEvents>("Events", Scenes.Add("Transition")).gameObject;
		});
		Assert.Equal("ZodiacMatch", GlobalVariables.currentModule);
		// The sound is started first so the test can see ZodiacFadeInSecondPages stop it and play
		// the win sound once.
		SoundManager.Instance.calculating.Play();
		events.SendMessage("ZodiacFadeInSecondPages");
		Assert.True(secondPages.activeSelf);
		Assert.Equal("SecondPagesFadeIn", secondPages.GetComponent<Animator>().state);
		Assert.False(SoundManager.Instance.calculating.isPlaying);
		Assert.Equal(1, SoundManager.Instance.calculateWin.plays);
		events.SendMessage("ZodiacCalculateWinSound");
		Assert.Equal(2, SoundManager.Instance.calculateWin.plays);

		events.SendMessage("TurnOffDiaryObject");
		Assert.False(friendshipDiary.activeSelf);
		events.SendMessage("TransitionOFFfinished");
		// GameObject.Find skips inactive objects, and the implicit bool is false for null, so this
		// holds whether Transition was switched off or destroyed.
		Assert.False(GameObject.Find("Transition"));
		// The parent is switched back on so that TurnOffParentObject has an active parent to turn
		// off.
		events.transform.parent.gameObject.SetActive(true);
		events.SendMessage("TurnOffParentObject");
		Assert.False(events.transform.parent.gameObject.activeSelf);
		events.SendMessage("DisableObject");
		Assert.False(events.activeSelf);
	}
}
