using System;
using UnityEngine;
using UnityEngine.UI;


public class OfferWallLink : MonoBehaviour {
    [SerializeField]
   public string appLink;   

    public void GetApp()
    {

        string tmpLink= string.Empty;

        string[] linkParts = appLink.Split('?');
        // Only a store page's query is moved to a market link; other links are checked below.
        if (linkParts.Length > 1 && linkParts[0].EndsWith("play.google.com/store/apps/details"))
            tmpLink = "market://details?" + linkParts[1];

        Debug.Log(tmpLink);

        

        // A converted store link takes priority. Other links open only if they parse as absolute
        // http, https or market URIs; otherwise nothing happens.
        if (!string.IsNullOrEmpty(tmpLink))
        {
            Application.OpenURL(tmpLink);
        }
        else if (IsWebOrStoreLink(appLink))
        {
            Application.OpenURL(appLink);
        }
    }

    private static bool IsWebOrStoreLink(string link)
    {
        Uri uri;
        if (string.IsNullOrEmpty(link) || !Uri.TryCreate(link, UriKind.Absolute, out uri))
            return false;
        return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == "market";
    }


}
