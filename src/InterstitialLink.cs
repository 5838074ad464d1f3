/*
 * Opens the link of the interstitial being shown and then closes its popup. CrossPromotion fills
 * appLink and reads the four fallback fields when it lacks downloaded pictures.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class InterstitialLink : MonoBehaviour {    
   public string appLink;    
   public Texture startInterstitial;
   public Texture exitInterstitial;
   public string startInterstitialLink;
   public string exitInterstitialLink;

    public void GetApp()
    {

        string tmpLink = string.Empty;

        string[] linkParts = appLink.Split('?');
        // Only a store page's query is moved to a market link; other links are checked below.
        if (linkParts.Length > 1 && linkParts[0].EndsWith("play.google.com/store/apps/details"))
            tmpLink = "market://details?" + linkParts[1];

        Debug.Log(tmpLink);



        if (!string.IsNullOrEmpty(tmpLink))
        {
            Application.OpenURL(tmpLink);
        }
        else if (IsWebOrStoreLink(appLink))
        {
            
            Application.OpenURL(appLink);

        }




        // The popup closes whether or not a link was opened.
        S0_MainMenu.Instance.ClosePopup("PopUpInterstitial");   
       
    }

    private static bool IsWebOrStoreLink(string link)
    {
        Uri uri;
        if (string.IsNullOrEmpty(link) || !Uri.TryCreate(link, UriKind.Absolute, out uri))
            return false;
        return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == "market";
    }

    
}
