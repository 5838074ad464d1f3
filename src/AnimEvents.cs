/*
 * Parameterless handlers that this class never calls itself, except one reached through Invoke.
 * Each plays an Animator state, shows or hides objects found by name under this transform or its
 * parent, plays a sound, or forwards to a scene singleton such as the main menu, diary, zodiac
 * screen or sound manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimEvents : MonoBehaviour
{
    /// <summary>
    /// This method is using in main menu diary only
    /// </summary>

    private void PageFlip()
    {
        // transform.Find returns null for a missing child, so each named child must exist directly
        // under this object.
        transform.Find("DiaryTop").GetComponent<Animator>().Play("DiaryPageFlip");
        transform.Find("CategoriesHolder").gameObject.SetActive(true);
		transform.Find("ButtonsHolder").gameObject.SetActive(true);
    }

    private void AllowPageTurning()
    {
        S0_MainMenu.Instance.allowPageTurning = true;
        S0_MainMenu.Instance.ToggleDiaryAnimator(false);
    }

    private void TurnOffParentObject()
    {
        // Hiding the parent also hides this object and all of its siblings.
        transform.parent.gameObject.SetActive(false);
    }

    private void TurnOffDiaryObject()
    {
        S5_FriendshipDiary.Instance.TurnOffDiary();
    }

    private void DisableObject()
    {
        gameObject.SetActive(false);
    }

    private void Play_ItemUnlocked()
    {
        SoundManager.Instance.Play_ItemUnlocked();
    }

    private void Play_PageTurning()
    {
        SoundManager.Instance.Play_PageTurning();
    }

    private void FadeInCategories()
    {
        transform.Find("CategoriesHolder").GetComponent<Animator>().Play("CategoriesFadeIn");

        // The slash path finds a nested child, and the ad loads only while ads have not been
        // removed.
        if(!GlobalVariables.removeAdsBought)
        transform.Find("CategoriesHolder/8_More Apps/NativeAdHolder").GetComponent<FacebookNativeAd>().LoadAdWithDelay(0.25f);       
    }

    private void ZodiacFadeInSecondPages()
    {
        S7_ZodiacMatch.Instance.StartFadeInSecondPages();
        SoundManager.Instance.Stop_Calculating();
        SoundManager.Instance.Play_CalculateWin();
    }

    private void ZodiacCalculateWinSound()
    {
        SoundManager.Instance.Stop_Calculating();
        SoundManager.Instance.Play_CalculateWin();
    }

    public void ClosePopup()
    {
        GetComponent<Animator>().Play("PopupClose");
        SoundManager.Instance.Play_ButtonClick();
    }

    private void CheckForNewModulesNotification()
    {
        // Invoke looks the method up by its name string, so renaming the target method breaks this
        // call, which runs 0.25 seconds later.
        Invoke("CheckForNewModulesNotificationAfterDelay", 0.25f);
    }

    private void CheckForNewModulesNotificationAfterDelay()
    {
        S0_MainMenu.Instance.CheckForNewModulesNotification();
    }

    private void TransitionONfinished()
    {
        Application.LoadLevel("Loading");
    }

    private void TransitionOFFfinished()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
