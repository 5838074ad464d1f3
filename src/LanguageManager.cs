using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;


/// <summary>
/// Singleton for in game language management which implements changes to in game words
/// </summary>
public class LanguageManager : MonoBehaviour
{
	/// <summary>
	/// Singleton instance
	/// </summary>
    static LanguageManager instance;

	/// <summary>
	/// Properties and initialization
	/// </summary>
	#region Public properties

	/// <summary>
	/// The selected in game language
	/// </summary>
    public static string selectedLanguage = "en";
	
	/// <summary>
	/// Raw texts in XML document order. Each entry's index is the position SetInterfaceWords reads
	/// it from.
	/// </summary>
	List<string> interfaceContent;

	/// <summary>
	/// Diary Design button text
	/// </summary>
    public static string diaryDesign;
    /// <summary>
	/// My Diary button text
	/// </summary>
    public static string myDiary;
	/// <summary>
	/// Friendship Diary button text
	/// </summary>
    public static string friendshipDiary;
    /// <summary>
	/// Love Meter button text
	/// </summary>
    public static string loveMeter;
    /// <summary>
	/// Selfie Diary button text
	/// </summary>
    public static string selfieDiary;
    /// <summary>
	/// Dream Diary button text
	/// </summary>
    public static string dreamDiary;
    /// <summary>
	/// Zodiac Match button text
	/// </summary>
    public static string zodiacMatch;
	/// <summary>
	/// Tap To Write placeholder text
	/// </summary>
    public static string tapToWrite;
    /// <summary>
	/// More Apps button text
	/// </summary>
    public static string moreApps;

	/// <summary>
	/// Write A Title For Your Diary Entry entry text box header text
	/// </summary>
    public static string writeATitleForDiary;
    /// <summary>
	/// Tap To Take A Photo entry text box header text
	/// </summary>
    public static string tapToTakeAPhoto;

	/// <summary>
	/// 1. One Of 10 Entries... entry text box placeholder
	/// </summary>
    public static string oneOf10Entries;
	/// <summary>
	/// 2. What Did You Do Today? entry text box placeholder
	/// </summary>
    public static string whatDidYouDoToday;
	/// <summary>
	/// 3. A Trip To The Zoo entry text box placeholder
	/// </summary>
    public static string tripToTheZoo;
	/// <summary>
	/// 4. Fun At School With My BFF entry text box placeholder
	/// </summary>
    public static string funAtSchoolWithBFF;
	/// <summary>
	/// 5. Sleepover entry text box placeholder
	/// </summary>
    public static string sleepover;
	/// <summary>
	/// 6. First Day Of School entry text box placeholder
	/// </summary>
    public static string firstDayOfSchool;
	/// <summary>
	/// 7. Picnic entry text box placeholder
	/// </summary>
    public static string picnic;
	/// <summary>
	/// 8. My New Pet entry text box placeholder
	/// </summary>
    public static string myNewPet;
	/// <summary>
	/// 9. A New Taste entry text box placeholder
	/// </summary>
    public static string aNewTaste;
	/// <summary>
	/// 10. Huge Crush entry text box placeholder
	/// </summary>
    public static string hugeCrush;
	/// <summary>
	/// 11. Birthday Party entry text box placeholder
	/// </summary>
    public static string birthdayParty;
	/// <summary>
	/// 12. At The Beach entry text box placeholder
	/// </summary>
    public static string atTheBeach;
	/// <summary>
	/// Add New Friend button text
	/// </summary>
    public static string addNewFriend;
	/// <summary>
	/// Enter Name For Your Friend text box placeholder
	/// </summary>
    public static string enterNameForYourFriend;
	/// <summary>
	/// Enter Your Answer text box placeholder
	/// </summary>
    public static string enterYourAnswer;
	/// <summary>
	/// Done button text
	/// </summary>
    public static string done;

	/// <summary>
	/// Your Data text box header text
	/// </summary>
    public static string yourData;
	/// <summary>
	/// First Name text box placeholder
	/// </summary>
    public static string firstName;
	/// <summary>
	/// Last Name text box placeholder
	/// </summary>
    public static string lastName;
	/// <summary>
	/// Birth Date button text
	/// </summary>
    public static string birthDate;
	/// <summary>
	/// Their Data entry header text
	/// </summary>
    public static string theirData;
	/// <summary>
	/// Calculate button text
	/// </summary>
    public static string calculate;
	/// <summary>
	/// Try Again button text
	/// </summary>
    public static string tryAgain;

	/// <summary>
	/// Open Gallery button text
	/// </summary>
    public static string openGallery;
	/// <summary>
	/// Take A Picture button text
	/// </summary>
    public static string takeAPicture;
	/// <summary>
	/// Add New Dream button text
	/// </summary>
    public static string addNewDream;
	/// <summary>
	/// Activate Brush button text
	/// </summary>
    public static string activateBrush;
	/// <summary>
	/// Locked Until text lock
	/// </summary>
    public static string lockedUntil;
	/// <summary>
	/// Your Sign text
	/// </summary>
    public static string yourSign;
	/// <summary>
	/// Their Sign text
	/// </summary>
    public static string theirSign;

	/// <summary>
	/// Shop button text
	/// </summary>
    public static string shop;
	/// <summary>
	/// Buy 10 Slots button item text
	/// </summary>
    public static string buy10slots;
	/// <summary>
	/// Buy 50 Slots button item text
	/// </summary>
    public static string buy50slots;
	/// <summary>
	/// Buy 100 Slots button item text
	/// </summary>
    public static string buy100slots;
	/// <summary>
	/// One Extra Slot button item text
	/// </summary>
    public static string oneExtraSlot;
	/// <summary>
	/// Free button item text
	/// </summary>
    public static string free;
	/// <summary>
	/// Remove Ads button item text
	/// </summary>
    public static string removeAds;
	/// <summary>
	/// Restore Purchases button item text
	/// </summary>
    public static string restorePurchases;
	/// <summary>
	/// Unlock All button item text
	/// </summary>
    public static string unlockAll;
	/// <summary>
	/// Unlimited Slots button item text
	/// </summary>
    public static string unlimitedSlots;
	/// <summary>
	/// Buy Now For $3.99 button item text
	/// </summary>
    public static string buyNowFor399;
	/// <summary>
	/// 10 New Slots button item text
	/// </summary>
    public static string newSlots;
	/// <summary>
	/// Congratulations! info header text
	/// </summary>
    public static string congratulations;
	/// <summary>
	/// Extra Slots Unlocked In info text
	/// </summary>
    public static string extraSlotsUnlockedIn;
	/// <summary>
	/// OK button text
	/// </summary>
    public static string OK;

	/// <summary>
	/// Video Is Not Available At The Moment info text
	/// </summary>
    public static string videoIsNotAvailableAtTheMoment;
	/// <summary>
	/// Video Not Available info header text
	/// </summary>
    public static string videoNotAvailable;
	/// <summary>
	/// Get Free Apps item text
	/// </summary>
    public static string getFreeApps;

	/// <summary>
	/// Select Your Key To Unlock Your Diary key item header text
	/// </summary>
    public static string selectYourKeyToUnlockDiary;
	/// <summary>
	/// Confirm button/info text
	/// </summary>
    public static string confirm;
	/// <summary>
	/// Correct Key info header text
	/// </summary>
    public static string correctKey;

	/// <summary>
	/// Are You Sure You Want To Exit confirmation text
	/// </summary>
    public static string areYouSureYouWantToExit;
	/// <summary>
	/// Yes button text
	/// </summary>
    public static string yes;
	/// <summary>
	/// No button text
	/// </summary>
    public static string no;

	/// <summary>
	/// Rate button item text
	/// </summary>
    public static string rate;
	/// <summary>
	/// Special Offer info text
	/// </summary>
    public static string specialOffer;

	/// <summary>
	/// Wrong Key! Wait And Try Again... key unlocking info text
	/// </summary>
    public static string wrongKeyWaitAndTryAgain;
	/// <summary>
	/// Unlimited Entries button item text
	/// </summary>
    public static string unlimitedEntries;

	/// <summary>
	/// How Would You Rate Our Game feedback header text
	/// </summary>
    public static string howWouldYouRateOurGame;
	/// <summary>
	/// No Thanks button text
	/// </summary>
    public static string noThanks;
	/// <summary>
	/// Later button text
	/// </summary>
    public static string later;

	/// <summary>
	/// Go To Diary Design To Choose The Secret Key info text
	/// </summary>
    public static string goToDiaryDesignToChooseTheSecretKey;
	/// <summary>
	/// New Feature! info header text
	/// </summary>
    public static string newFeature;
	/// <summary>
	/// In App Purchase Problem info text
	/// </summary>
    public static string inAppProblem;
	/// <summary>
	/// This In App Purchase Is Not Available info text
	/// </summary>
    public static string thisInAppPurchaseInNotAvailable;

	/// <summary>
	/// Kiss Meter button text
	/// </summary>
    public static string kissMeter;
	/// <summary>
	/// Memories button text
	/// </summary>
    public static string memories;
	/// <summary>
	/// Quiz button text
	/// </summary>
    public static string quiz;
	/// <summary>
	/// Request A Feature button text
	/// </summary>
    public static string requestAFeature;
	/// <summary>
	/// Language button text
	/// </summary>
    public static string language;
	/// <summary>
	/// An Extra Slot Unlocked In info text
	/// </summary>
    public static string anExtraSlotUnlockedIn;
	/// <summary>
	/// Recent Entry button text
	/// </summary>
    public static string recentEntry;
	/// <summary>
	/// Draw Something button text
	/// </summary>
    public static string drawSomething;
	/// <summary>
	/// Match Results button text
	/// </summary>
    public static string matchResults;
	/// <summary>
	/// Add New Memory button text
	/// </summary>
    public static string addNewMemory;
	/// <summary>
	/// Entries entry placeholder
	/// </summary>
    public static string entries;

	/// <summary>
	/// What Feature Would You Like to See? email text
	/// </summary>
    public static string whatFeatureWouldYouLikeToSee;
	/// <summary>
	/// Enter Your Email Address email text
	/// </summary>
    public static string enterYourEmailAddress;
	/// <summary>
	/// Send button text
	/// </summary>
    public static string send;
	/// <summary>
	/// Email Problem info text
	/// </summary>
    public static string emailProblem;
	/// <summary>
	/// Check Email Address And Try Again info text
	/// </summary>
    public static string checkEmailAddressAndTryAgain;
	/// <summary>
	/// Email Sent info header text
	/// </summary>
    public static string emailSent;
	/// <summary>
	/// Thanks For Your Feedback info text
	/// </summary>
    public static string thanksForYourFeedback;
	/// <summary>
	/// There Was A Problem Please Try Again Later info text
	/// </summary>
    public static string thereWasAProblemPleaseTryAgainLater;
	/// <summary>
	/// Tap Anywhere To Close text
	/// </summary>
    public static string tapAnyWhereToClose;
	/// <summary>
	/// Set Date header text
	/// </summary>
    public static string setDate;
	/// <summary>
	/// Cancel button text
	/// </summary>
    public static string cancel;
	/// <summary>
	/// Calculating info text
	/// </summary>
    public static string calculating;

	/// <summary>
	/// Aries sign text
	/// </summary>
    public static string aries;
	/// <summary>
	/// Taurus sign text
	/// </summary>
    public static string taurus;
	/// <summary>
	/// Gemini sign text
	/// </summary>
    public static string gemini;
	/// <summary>
	/// Cancer sign text
	/// </summary>
    public static string cancer;
	/// <summary>
	/// Leo sign text
	/// </summary>
    public static string leo;
	/// <summary>
	/// Virgo sign text
	/// </summary>
    public static string virgo;
	/// <summary>
	/// Libra sign text
	/// </summary>
    public static string libra;
	/// <summary>
	/// Scorpio sign text
	/// </summary>
    public static string scorpio;
	/// <summary>
	/// Sagittarius sign text
	/// </summary>
    public static string sagittarius;
	/// <summary>
	/// Capricorn sign text
	/// </summary>
    public static string capricorn;
	/// <summary>
	/// Aquarius sign text
	/// </summary>
    public static string aquarius;
	/// <summary>
	/// Pisces sign text
	/// </summary>
    public static string pisces;

	/// <summary>
	/// Regular game font
	/// </summary>
    public Font normalFont;
	/// <summary>
	/// Game titles font
	/// </summary>
    public Font titlesFont;
	/// <summary>
	/// Generic font
	/// </summary>
    public Font universalFont;
	/// <summary>
	/// Diary content font
	/// </summary>
    public Font contentFont;

	/// <summary>
	/// Current already used game font
	/// </summary>
    public static Font currentFont;

	/// <summary>
	/// Currently selected language caulture info
	/// </summary>
    public static Dictionary<string, string> cultureInfo;

	/// <summary>
	/// Singleton instance
	/// </summary>
    public static LanguageManager Instance
    {
        get{
            // Looked up lazily because Awake never assigns instance. Unity's == treats a destroyed
            // object as null, so after the manager is destroyed the next access searches the scene
            // again. Null is returned when no active LanguageManager exists.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
            }
            return instance;
        }
    }
	#endregion

	#region Methods

	/// <summary>
	/// Restores the saved language code, loads its words and builds the culture table.
	/// </summary>
	void Awake()
    {
	    // Kept across scene loads so the font fields that currentFont points to stay on a live
	    // object.
	    DontDestroyOnLoad(gameObject);
	    // Must exist before ChangeLanguage, which clears and then fills it.
	    interfaceContent = new List<string>();

	    // A saved code takes priority over the default "en". On first run the default is stored,
	    // so the key exists from then on.
	    if (PlayerPrefs.HasKey("SelectedLanguage"))
	    {
	        selectedLanguage = PlayerPrefs.GetString("SelectedLanguage");
	    }
	    else
	    {
	        PlayerPrefs.SetString("SelectedLanguage", selectedLanguage);
	        PlayerPrefs.Save();
	    }
        // This runs before cultureInfo is built, so cultureInfo is still null while the words load
        // and stays null if loading throws.
        ChangeLanguage(selectedLanguage);

        // Maps each supported two-letter code to a culture tag, for example "pt" to "pt-PT". A
        // code missing here has no culture entry. Add throws ArgumentException on a repeated key.
        cultureInfo = new Dictionary<string, string>();
        cultureInfo.Add("en", "en-US");
        cultureInfo.Add("de", "de-DE");
        cultureInfo.Add("es","es-ES");
        cultureInfo.Add("pt", "pt-PT");
        cultureInfo.Add("ru", "ru-RU");
        cultureInfo.Add("tr", "tr-TR");
	}

	/// <summary>
	/// Loads the language config file, inserts new words and font settings
	/// </summary>
    public void ChangeLanguage(string newLanguage)
    {
	    // Cleared first so indices restart at 0 for the new file. Without it the new words would
	    // be appended after the old ones, and SetInterfaceWords would keep reading the old
	    // language.
	    interfaceContent.Clear();
        // selectedLanguage changes before the file is loaded, so if loading throws it already
        // holds the new code.
        selectedLanguage = newLanguage;
        // The language code is the suffix of a TextAsset in a Resources folder; for example "de"
        // loads IngameText_de. For a code with no such asset, Resources.Load returns null and
        // reading text throws.
        TextAsset languageXMLFile = (TextAsset)Resources.Load("IngameText_" + selectedLanguage);
        // Parse throws XmlException on malformed text. The root element's name is not checked.
        XElement xmlDoc = XElement.Parse(languageXMLFile.text);
        // Only direct children of the root are read. Each child's Value joins all text inside it,
        // nested elements included, and attributes are ignored.
        var interfaceElementsXML = xmlDoc.Elements();

        for (int i = 0; i < interfaceElementsXML.Count(); ++i)
        {
            interfaceContent.Add(interfaceElementsXML.ElementAt(i).Value);
        }
        // The choice is saved before the words are assigned. A file too short for
        // SetInterfaceWords is therefore still remembered and loaded again by Awake on the next
        // start.
        PlayerPrefs.SetString("SelectedLanguage", selectedLanguage);
        PlayerPrefs.Save();

	    SetInterfaceWords();

        // The font follows newLanguage: ru and tr use universalFont, the other four use
        // normalFont. A code outside these six leaves currentFont at its previous value, which is
        // null if no language was set before. Keep these cases in step with the keys of
        // cultureInfo.
        switch (newLanguage)
        {
            case "en":
                currentFont = normalFont;
                break;
            case "de":
                currentFont = normalFont;
                break;
            case "es":
                currentFont = normalFont;
                break;
            case "pt":
                currentFont = normalFont;
                break;
            case "ru":
                currentFont = universalFont;
                break;
            case "tr":
                currentFont = universalFont;
                break;
        }
    }

	/// <summary>
	/// Changes game words
	/// </summary>
	public void SetInterfaceWords()
    {
	    // Words are taken by position, not by element name: index n is the n-th child of the root
	    // element in the XML file. Every language file must list its entries in exactly this order
	    // and have at least 111 of them (indices 0 to 110). A shorter file throws
	    // ArgumentOutOfRangeException partway through, leaving the earlier fields in the new
	    // language and the later ones in the old. Entries past 110 are ignored. Adding a word
	    // means appending it to every file and reading the next index here.
	    diaryDesign = interfaceContent[0];
        myDiary = interfaceContent[1];
        friendshipDiary = interfaceContent[2];
        loveMeter = interfaceContent[3];
        selfieDiary = interfaceContent[4];
        dreamDiary = interfaceContent[5];
        zodiacMatch = interfaceContent[6];
        tapToWrite = interfaceContent[7];
	    moreApps = interfaceContent[8];
	    writeATitleForDiary = interfaceContent[9];
	    tapToTakeAPhoto = interfaceContent[10];
        oneOf10Entries = interfaceContent[11];
	    whatDidYouDoToday = interfaceContent[12];
        tripToTheZoo = interfaceContent[13];
        funAtSchoolWithBFF = interfaceContent[14];
        sleepover = interfaceContent[15];
        firstDayOfSchool = interfaceContent[16];
        picnic = interfaceContent[17];
        myNewPet = interfaceContent[18];
        aNewTaste = interfaceContent[19];
        hugeCrush = interfaceContent[20];
        birthdayParty = interfaceContent[21];
        atTheBeach = interfaceContent[22];
	    addNewFriend = interfaceContent[23];
	    enterNameForYourFriend = interfaceContent[24];
	    enterYourAnswer = interfaceContent[25];
	    done = interfaceContent[26];
	    yourData = interfaceContent[27];
	    firstName = interfaceContent[28];
	    lastName = interfaceContent[29];
	    birthDate = interfaceContent[30];
	    theirData = interfaceContent[31];
	    calculate = interfaceContent[32];
	    tryAgain = interfaceContent[33];
	    openGallery = interfaceContent[34];
	    takeAPicture= interfaceContent[35];
	    addNewDream= interfaceContent[36];
	    activateBrush= interfaceContent[37];
	    lockedUntil= interfaceContent[38];
	    yourSign= interfaceContent[39];
	    theirSign= interfaceContent[40];
	    shop= interfaceContent[41];
	    buy10slots= interfaceContent[42];
	    buy50slots= interfaceContent[43];
	    buy100slots= interfaceContent[44];
	    oneExtraSlot= interfaceContent[45];
	    free= interfaceContent[46];
	    removeAds= interfaceContent[47];
	    restorePurchases= interfaceContent[48];
	    unlockAll= interfaceContent[49];
	    unlimitedSlots= interfaceContent[50];
	    buyNowFor399= interfaceContent[51];
	    newSlots= interfaceContent[52];
	    congratulations= interfaceContent[53];
	    extraSlotsUnlockedIn= interfaceContent[54];
	    OK= interfaceContent[55];
	    videoIsNotAvailableAtTheMoment= interfaceContent[56];
	    videoNotAvailable= interfaceContent[57];
	    getFreeApps= interfaceContent[58];
	    selectYourKeyToUnlockDiary= interfaceContent[59];
	    confirm= interfaceContent[60];
	   correctKey= interfaceContent[61];
	    areYouSureYouWantToExit= interfaceContent[62];
	    yes= interfaceContent[63];
	    no= interfaceContent[64];
	    rate= interfaceContent[65];
	    specialOffer= interfaceContent[66];
	    wrongKeyWaitAndTryAgain= interfaceContent[67];
	    unlimitedEntries= interfaceContent[68];
	    howWouldYouRateOurGame= interfaceContent[69];
	   noThanks= interfaceContent[70];
	    later= interfaceContent[71];
	    goToDiaryDesignToChooseTheSecretKey= interfaceContent[72];
	   newFeature= interfaceContent[73];
	    inAppProblem= interfaceContent[74];
	   thisInAppPurchaseInNotAvailable= interfaceContent[75];
	    kissMeter= interfaceContent[76];
	    memories= interfaceContent[77];
	    quiz= interfaceContent[78];
	    requestAFeature= interfaceContent[79];
	    language= interfaceContent[80];
	   anExtraSlotUnlockedIn= interfaceContent[81];
		recentEntry= interfaceContent[82];
	    drawSomething= interfaceContent[83];
	   matchResults= interfaceContent[84];
	    addNewMemory= interfaceContent[85];
	    entries= interfaceContent[86];
	    whatFeatureWouldYouLikeToSee= interfaceContent[87];
	    enterYourEmailAddress= interfaceContent[88];
	    send= interfaceContent[89];
	    emailProblem= interfaceContent[90];
	    checkEmailAddressAndTryAgain= interfaceContent[91];
	    emailSent= interfaceContent[92];
	    thanksForYourFeedback= interfaceContent[93];
	    thereWasAProblemPleaseTryAgainLater= interfaceContent[94];
	    tapAnyWhereToClose= interfaceContent[95];
	    setDate= interfaceContent[96];
	    cancel= interfaceContent[97];
	    calculating= interfaceContent[98];
	    aries= interfaceContent[99];
	    taurus= interfaceContent[100];
	    gemini= interfaceContent[101];
	    cancer= interfaceContent[102];
	    leo= interfaceContent[103];
	    virgo= interfaceContent[104];
	    libra= interfaceContent[105];
	    scorpio= interfaceContent[106];
	    sagittarius= interfaceContent[107];
	    capricorn= interfaceContent[108];
	    aquarius= interfaceContent[109];
	    pisces= interfaceContent[110];
	}

	#endregion

}
