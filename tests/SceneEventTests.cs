/*
 * These tests cover the fake loading overlay, shown on pause or by SetShowFakeLoading, and the
 * trash drop zones in four diary scenes. EnterScene registers and loads a minimal scene holding
 * the scene component and a Trash object, then returns the trash. Tagged makes a tagged collider
 * with an Image, whose tint shows whether a sticker is marked for deletion.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneEventTests : GameTest
{
	/// <summary>
	/// Looked up anew on every use, so it always refers to the object in the currently loaded
	/// scene.
	/// </summary>
	static Transform Overlay { get { return Find("FakeLoading/FakeLoadingPopup"); } }

	[Fact]
	public void FakeLoadingShowsOnPauseBeforeTheCameraAndHidesAfterItsTimer()
	{
		StartInMenu();
		// With showFakeLoading still false, a pause must leave the overlay hidden.
		Engine.Pause(true);
		Assert.False(Overlay.gameObject.activeSelf);
		FakeLoading.showFakeLoading = true;
		FakeLoading.fakeLoadingRemovalTimer = 1;
		Engine.Pause(true);
		Assert.True(Overlay.gameObject.activeSelf);
		// Both children are moved to z = -9 when the overlay shows.
		Assert.Equal(-9f, Overlay.GetChild(0).position.z);
		Assert.Equal(-9f, Overlay.GetChild(1).position.z);
		// The removal timer is 1 second. Up to 3 seconds are allowed for the overlay to hide.
		RunUntil(() => !Overlay.gameObject.activeSelf, 3f);
	}

	[Fact]
	public void SetShowFakeLoadingHidesAtOnceOrAfterTheDelayAndClosesTheQuizPopup()
	{
		StartApp();
		FakeLoading fakeLoading = FakeLoading.Instance;
		fakeLoading.ActivateFakeLoading(true);
		// An empty delay hides the overlay at once but leaves showFakeLoading set.
		fakeLoading.gameObject.SendMessage("SetShowFakeLoading", "");
		Assert.False(Overlay.gameObject.activeSelf);
		Assert.True(FakeLoading.showFakeLoading);

		Animator quizPopup = null;
		Engine.Create(() =>
		{
			S10_Quiz quiz = Scenes.Add<S10_Quiz>("S10_Quiz");
			quiz.interfacePopup = quizPopup = Scenes.Add<Animator>("InterfacePopup", quiz.transform);
		});
		// Adding the quiz component makes "Quiz" the current module, which the delayed hide acts
		// on.
		Assert.Equal("Quiz", GlobalVariables.currentModule);
		fakeLoading.ActivateFakeLoading(true);
		// Under German culture the comma is the decimal separator. The delay "0.3" must still mean
		// 0.3 seconds, so it has to be parsed without regard to the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		fakeLoading.gameObject.SendMessage("SetShowFakeLoading", "0.3");
		Engine.Frame();
		Assert.True(Overlay.gameObject.activeSelf);
		RunUntil(() => !Overlay.gameObject.activeSelf, 1f);
		// When the overlay disappears, the quiz popup has not been told anything yet. Its close
		// animation comes later.
		Assert.Null(quizPopup.state);
		RunUntil(() => quizPopup.state == "PopupClose");
	}

	/// <summary>
	/// The tag and Image are set after Create, on the collider's own GameObject.
	/// </summary>
	static Collider2D Tagged(string tag)
	{
		Collider2D collider = null;
		Engine.Create(() => collider = Scenes.Add<Collider2D>(tag));
		collider.tag = tag;
		collider.gameObject.AddComponent<Image>();
		return collider;
	}

	static GameObject EnterScene<T>(string name) where T : MonoBehaviour, new()
	{
		Engine.AddScene(name, () => { Scenes.Add<T>(name); Scenes.Add<Trash>("Trash"); });
		Engine.LoadScene(Engine.SceneIndex(name));
		// One frame runs after loading, before the trash object is looked up and returned.
		Engine.Frame();
		return GameObject.Find("Trash");
	}

	[Fact]
	public void StickerOverTheTrashIsMarkedForDeletionAndGreyedUntilItLeaves()
	{
		GameObject trash = EnterScene<S1_DiaryDesign>("S1_DiaryDesign");
		Collider2D sticker = Tagged("Sticker");
		trash.SendMessage("OnTriggerEnter2D", sticker);
		Assert.True(S1_DiaryDesign.Instance.prepareToDeleteSticker && S1_DiaryDesign.Instance.nearTrash);
		// Entering the trash tints the sticker grey at 0.5. Leaving restores white and clears both
		// flags.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), sticker.GetComponent<Image>().color);
		trash.SendMessage("OnTriggerExit2D", sticker);
		Assert.False(S1_DiaryDesign.Instance.prepareToDeleteSticker || S1_DiaryDesign.Instance.nearTrash);
		Assert.Equal(Color.white, sticker.GetComponent<Image>().color);

		trash = EnterScene<S3_SelfieDiary>("S3_SelfieDiary");
		trash.SendMessage("OnTriggerEnter2D", Tagged("Sticker"));
		Assert.True(S3_SelfieDiary.Instance.prepareToDeleteSticker);

		trash = EnterScene<S4_DreamDiary>("S4_DreamDiary");
		trash.SendMessage("OnTriggerEnter2D", Tagged("Sticker"));
		Assert.True(S4_DreamDiary.Instance.prepareToDeleteSticker);
		// A sticker must not fill dreamSignToDelete. Only a DreamSign collider does, and leaving
		// clears it again.
		Assert.Null(S4_DreamDiary.Instance.dreamSignToDelete);
		Collider2D sign = Tagged("DreamSign");
		trash.SendMessage("OnTriggerEnter2D", sign);
		Assert.Same(sign.gameObject, S4_DreamDiary.Instance.dreamSignToDelete);
		trash.SendMessage("OnTriggerExit2D", sign);
		Assert.Null(S4_DreamDiary.Instance.dreamSignToDelete);

		trash = EnterScene<S2_MyDiary>("S2_MyDiary");
		Collider2D other = Tagged("Sticker");
		trash.SendMessage("OnTriggerEnter2D", other);
		Assert.Equal(0.5f, other.GetComponent<Image>().color.r);
		// An untagged collider must be ignored without logging errors.
		trash.SendMessage("OnTriggerEnter2D", Tagged("Untagged"));
		Assert.Empty(Engine.errors);
	}
}
