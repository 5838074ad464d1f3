/*
 * On start, either checks whether an interstitial is available or, when none may play, marks it
 * finished and loads GlobalVariables.sceneToLoad at once.
 */
using UnityEngine;
using UnityEngine.UI;
public class Loading : MonoBehaviour
{
    void Start()
    {
        if (Transition.canPlayInterstitial)
        {
            ZenvirixCMS.Instance.IsInterstitialAvailable(2);
        }
        else
        {
            Transition.interstitialFinished = true;
            LoadScene();
        }
    }

    void LoadScene()
    {
        Application.LoadLevel(GlobalVariables.sceneToLoad);
    } 
}
