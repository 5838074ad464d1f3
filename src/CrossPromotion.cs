/*
 * Keeps one persistent object that checks for a connection at start and then downloads
 * cross-promotion data into static lists that other scripts read. Awake starts
 * checkInternetConnection, which times a request against a frame-driven timer and then starts two
 * coroutines. One parses an offer-wall XML and downloads an icon for each listed app; the other
 * parses an interstitial XML and downloads a start picture and an exit picture. Each coroutine
 * sets an initialized flag when it ends and a has-data flag when its XML was used. The Initialize
 * methods later copy the lists into popup UI found by path, and the interstitial ones fall back to
 * inspector textures when the list is incomplete.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.UI;

public class CrossPromotion : MonoBehaviour {
    /// <summary>
    /// Set once the connection check finishes, and read by OfferWallIconChanger and by both
    /// download coroutines.
    /// </summary>
    public static bool internetOn=false;
    /// <summary>
    /// The initialized flags mean a download attempt has ended. The hasData flags mean its XML was
    /// read and not rejected, even when no image arrived.
    /// </summary>
    public static bool offerwallInitialized=false;
    public static bool interstitialInitialized = false;
    public static bool hasData = false;
    public static bool hasDataInterstitial = false;

    public struct GameOfferWall
    {
      public string appName;
      public string appLink;
      public Texture appIcon;
    }

    public struct GameInterstitial
    {
        public string appLink;      
        public Texture appInterstitial;
    }


    /// <summary>
    /// These lists are static and never cleared, so they outlive scenes. An entry is added only
    /// after its image downloads, so Count can be lower than the number of XML entries.
    /// </summary>
    public static List<GameOfferWall> ListGamesOfferWall = new List<GameOfferWall>();
    public static List<GameInterstitial> ListGamesInterstitial = new List<GameInterstitial>();
    private static CrossPromotion instance;
    /// <summary>
    /// One timer is shared by every wait in this class, and each SetTimer call restarts it, so the
    /// two download coroutines running together keep resetting each other's timeout.
    /// </summary>
    private float timerTime;
    public float timeToWait = 7.0f;
    /// <summary>
    /// Starts true so nothing counts down until SetTimer runs.
    /// </summary>
    private bool timerExpired = true;
    private string workAsset;
    
    void Awake()
    {        
        // A copy from loading this scene again goes at once, so the lists are filled only once.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        transform.name = "CrossPromotion";
        DontDestroyOnLoad(gameObject);
        // The connection check runs once per session, because duplicates are destroyed before they
        // reach this line.
        StartCoroutine(checkInternetConnection());

    }

    /// <summary>
    /// Falls back to a scene search when accessed before Awake has assigned the instance, and
    /// returns null if no such object exists.
    /// </summary>
    public static CrossPromotion Instance
    {
              get       
              {
                    if (instance == null)          
                    {
                        instance = FindObjectOfType(typeof(CrossPromotion)) as CrossPromotion;              
                    }
                    return instance;        
              }      
    }

    /// <summary>
    /// Restarts the countdown at timeToWait seconds; each wait in the coroutines calls this just
    /// before polling its request.
    /// </summary>
    public void SetTimer()
    {
        timerExpired = false;
        timerTime = timeToWait;
    }

    /// <summary>
    /// Time.deltaTime is scaled, so with Time.timeScale at 0 the timer never expires. With
    /// timeToWait at 7, it expires after about 7 seconds of frames.
    /// </summary>
    void TimerTick()
    {
        if (timerExpired == false)
        {
            if (timerTime > 0)
                timerTime -= Time.deltaTime;

            if (timerTime <= 0)
                timerExpired = true;
        }
    }

    void Update()
    {
        TimerTick();
    }

    public IEnumerator checkInternetConnection()
    {
        SetTimer();
        
        WWW www = new WWW("https://www.google.com");
        while (timerExpired==false && !www.isDone)
        {
            yield return new WaitForEndOfFrame();
        };

        // This tests isDone rather than the timer, so a request that finished on the same frame
        // the timer ran out still counts as online.
        if (www.isDone)
        {

            internetOn = true;           

        }
        else
        {

            internetOn = false;

        }

        // Both coroutines start in the same frame and run side by side, and each one decides from
        // internetOn alone.
        StartCoroutine(GetDataForCrossPromotionOfferWall());
        StartCoroutine(GetDataForCrossPromotionInterstitial());

    }

    private IEnumerator GetDataForCrossPromotionOfferWall()
    {
        if (internetOn == true)
        {
            WWW www = new WWW("https://promo.example/content/CrossPromotionUnity/Android/offerwall.xml");
            SetTimer();
            while(www.isDone==false && timerExpired==false)
            {
                yield return new WaitForEndOfFrame();
            };

            if (www.error == null && www.isDone == true && timerExpired == false)
            {
                
                // workAsset is shared with the interstitial coroutine, but it is parsed on the
                // next lines with no yield in between, so neither coroutine can overwrite the
                // other's text while it is in use.
                workAsset = www.text;
                XmlDocument xml = new XmlDocument();
                // A null resolver stops the parser from fetching external DTDs or entities.
                xml.XmlResolver = null;
                // A body that is not XML, such as a network's sign-in page, counts as no data.
                try { xml.LoadXml(workAsset); }
                catch (XmlException)
                {
                    offerwallInitialized = true;
                    hasData = false;
                    yield break;
                }

                // Each /xml/app node must have link, name and icon children.
                XmlNodeList appNodes = xml.SelectNodes("/xml/app");

                foreach (XmlNode node in appNodes)
                {
                    // Entries whose link contains this app's applicationID are skipped.
                    if (node.SelectSingleNode("link").InnerText.Contains(GlobalVariables.applicationID) == false)
                    {
                        GameOfferWall AppForPromotion = new GameOfferWall();


                        AppForPromotion.appName = node.SelectSingleNode("name").InnerText;
                        AppForPromotion.appLink = node.SelectSingleNode("link").InnerText;
                       
                        string putanja = "https://promo.example/content/CrossPromotionUnity/Android/icons/" + node.SelectSingleNode("icon").InnerText + ".png";
                        // Icons download one after another, each with a fresh timeout. An entry
                        // whose icon fails or times out is dropped rather than added without an
                        // icon.
                        WWW iconTex = new WWW(System.Uri.EscapeUriString(putanja));

                        SetTimer();
                        while (iconTex.isDone == false && timerExpired == false)
                        {
                            yield return new WaitForEndOfFrame();
                        };

                        if (iconTex.error == null && iconTex.isDone == true && timerExpired == false)
                        {

                            if (iconTex.texture != null)
                            {
                                AppForPromotion.appIcon = iconTex.texture;                              
                                ListGamesOfferWall.Add(AppForPromotion);
                            }

                        }                       
                    }
                }
                offerwallInitialized = true;
                // hasData becomes true once the XML is parsed, even if every icon failed and the
                // list is empty.
                hasData = true;
            }
            else
            {
                offerwallInitialized = true;
                hasData = false;
            }
        }
        else
        {
            hasData = false;
            offerwallInitialized = true;
        }
    }

    private IEnumerator GetDataForCrossPromotionInterstitial()
    {
        if (internetOn == true)
        {
            WWW www = new WWW("https://promo.example/content/CrossPromotionUnity/Android/interstitial.xml");
            SetTimer();
            while (www.isDone == false && timerExpired == false)
            {               
                yield return new WaitForEndOfFrame();
            };

            if (www.error == null && www.isDone == true && timerExpired == false)
            {               
                workAsset = www.text;
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                try { xml.LoadXml(workAsset); }
                catch (XmlException)
                {
                    hasDataInterstitial = false;
                    interstitialInitialized = true;
                    yield break;
                }
                  
                    // Both nodes must exist, each with link and interstitial children.
                    XmlNode appStartNode = xml.SelectSingleNode("xml/appStart");
                    XmlNode appExitNode = xml.SelectSingleNode("xml/appExit");

                    // If either link contains this app's applicationID, neither picture is used
                    // and hasDataInterstitial stays false.
                    if (appStartNode.SelectSingleNode("link").InnerText.Contains(GlobalVariables.applicationID) == true)
                    {
                        hasDataInterstitial = false;
                        interstitialInitialized = true;
                    }
                    else if (appExitNode.SelectSingleNode("link").InnerText.Contains(GlobalVariables.applicationID) == true)
                    {
                        hasDataInterstitial = false;
                        interstitialInitialized = true;
                    }
                    else
                    {                  


                        GameInterstitial appStartInterstitial = new GameInterstitial();

                        appStartInterstitial.appLink = appStartNode.SelectSingleNode("link").InnerText;

                        string putanjaStartInterstitial = "https://promo.example/content/CrossPromotionUnity/Android/interstitial/Landscape/" + appStartNode.SelectSingleNode("interstitial").InnerText + ".png";
                        
                        WWW interstitialTexStart = new WWW(System.Uri.EscapeUriString(putanjaStartInterstitial));

                        SetTimer();
                        while (interstitialTexStart.isDone == false && timerExpired == false)
                        {                         
                            yield return new WaitForEndOfFrame();
                        };

                        if (interstitialTexStart.error == null && interstitialTexStart.isDone == true && timerExpired == false)
                        {

                            if (interstitialTexStart.texture != null)
                            {
                                appStartInterstitial.appInterstitial = interstitialTexStart.texture;
                                // The start picture is added before the exit picture, so when both
                                // download the list holds start at index 0 and exit at index 1.
                                ListGamesInterstitial.Add(appStartInterstitial);

                            }

                        }


                        GameInterstitial appExitInterstitial = new GameInterstitial();

                        appExitInterstitial.appLink = appExitNode.SelectSingleNode("link").InnerText;

                        string putanjaExitInterstitial = "https://promo.example/content/CrossPromotionUnity/Android/interstitial/Landscape/" + appExitNode.SelectSingleNode("interstitial").InnerText + ".png";

                        WWW interstitialTexExit = new WWW(System.Uri.EscapeUriString(putanjaExitInterstitial));

                        SetTimer();
                        while (interstitialTexExit.isDone == false && timerExpired == false)
                        {
                            yield return new WaitForEndOfFrame();
                        };

                        if (interstitialTexExit.error == null && interstitialTexExit.isDone == true && timerExpired == false)
                        {

                            if (interstitialTexExit.texture != null)
                            {
                                appExitInterstitial.appInterstitial = interstitialTexExit.texture;
                                ListGamesInterstitial.Add(appExitInterstitial);

                            }

                        }
                        interstitialInitialized = true;
                        // This is set even if a download failed. For example, if only the exit
                        // picture arrives the list has one entry, and the Initialize methods,
                        // which need Count == 2, show the fallback textures instead.
                        hasDataInterstitial = true;
                    }              
            }
            else
            {
                hasDataInterstitial = false;
                interstitialInitialized = true;
            }
        }
        else
        {
            hasDataInterstitial = false;
            interstitialInitialized = true;
        }
    }

    /// <summary>
    /// The ScrollView must have at least as many children as ListGamesOfferWall has entries, and
    /// child i gets entry i's icon, name and link. With no data, the popup keeps whatever it
    /// already shows.
    /// </summary>
    public void InitializeOfferWall(Transform obj )
    {
        
        if(hasData==true)
        {
            for (int i = 0; i < ListGamesOfferWall.Count; i++)
            {
                obj.Find("PopUps/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView").transform.GetChild(i).Find("IconMask/Icon").GetComponent<RawImage>().texture = ListGamesOfferWall[i].appIcon;
                obj.Find("PopUps/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView").transform.GetChild(i).Find("TextBG/Name").GetComponent<Text>().text = ListGamesOfferWall[i].appName;
                obj.Find("PopUps/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView").transform.GetChild(i).GetComponent<OfferWallLink>().appLink = ListGamesOfferWall[i].appLink;
            }
            // A normalized position of 1 scrolls the list back to the top.
            obj.Find("PopUps/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg").GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
        }       
    }

    /// <summary>
    /// The start slot uses list entry 0 only when both pictures were downloaded; otherwise it shows
    /// the InterstitialLink's own startInterstitial texture and startInterstitialLink. Nothing
    /// changes when hasDataInterstitial is false.
    /// </summary>
    public void InitializeStartInterstitial()
    {
        

        if (hasDataInterstitial == true)
        {
            
            if((ListGamesInterstitial.Count==2))
            {
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = ListGamesInterstitial[0].appInterstitial;
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = ListGamesInterstitial[0].appLink;
            }
            else
            {
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().startInterstitial;
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().startInterstitialLink;
            }
        }
        
    }

    /// <summary>
    /// Mirrors InitializeStartInterstitial, using list entry 1 or the exitInterstitial fallback.
    /// </summary>
    public void InitializeExitInterstitial()
    {

        if (hasDataInterstitial == true)
        {

            if ((ListGamesInterstitial.Count == 2))
            {
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = ListGamesInterstitial[1].appInterstitial;
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = ListGamesInterstitial[1].appLink;
            }
            else
            {
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().exitInterstitial;
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().exitInterstitialLink;
            }
        }

    }

}
