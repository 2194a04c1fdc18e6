/*
 * Localizes the game's on-screen texts and sets up the social buttons at startup. Start lists the
 * language sections of an IniParser file and gets the device language as its English display name
 * from java.util.Locale. It uses that language when an upper-cased match exists and English
 * otherwise, and passes it to Localize. Localize copies every key of that section into the static
 * words table, then calls SetWords, which fills each assigned TextMesh through menu's translate
 * methods, grouped into donate, achievement, stats and fuel helpers. Start then shows or hides the
 * social buttons from a flag string read through TalriNix.SDK.Properties.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Translate : MonoBehaviour {
	public Menu menu;
	/// <summary>
	/// Start replaces this with the section names from IniParser.EnumSections, so values set in the
	/// Inspector do not survive.
	/// </summary>
	public string[] languages;
	public TextMesh tutorial;
	public TextMesh results;
	public TextMesh credits;
    public TextMesh c_version;
    public TextMesh c_programmer;
    public TextMesh c_art;
    public TextMesh c_producing;
    public TextMesh c_music;
    public TextMesh c_sounds;
    public TextMesh c_testing;
    public TextMesh c_thanks;
    public TextMesh c_porting;
    /// <summary>
    /// Game Meshes
    /// </summary>
    public TextMesh pause;
    public TextMesh reset_profile;
    public TextMesh game_mode;
    public TextMesh loading;
    /// <summary>
    /// TranslateAchieves fills indexes from 1 on and never writes element 0; achieves_prize needs
    /// at least as many elements as this array.
    /// </summary>
    public TextMesh[] achieves;
    public TextMesh[] achieves_prize;
    public TextMesh buy;
    public TextMesh exit;
    public TextMesh continue_;
    public TextMesh final_title;
    public TextMesh distance;
    public TextMesh kills;
    public TextMesh coins;
    public TextMesh points;
	public TextMesh exit_title;
    public TextMesh stats;
    /// <summary>
    /// Same indexing as achieves: TranslateStats writes elements 1 onward and never element 0.
    /// </summary>
    public TextMesh[] stats_table;

    public TextMesh stats_1;
    public TextMesh stats_2;
    public TextMesh stats_3;
    public TextMesh stats_4;
    public TextMesh stats_5;

    public TextMesh rank_text;
    public TextMesh rating_header_nickname;
    public TextMesh rating_header_scores;

    public TextMesh skin_title;
	public TextMesh don_item_text;

    // Fuel System
    public TextMesh fuel_info_title;
    public TextMesh fuel_global;
    public TextMesh fuel_car;
    public TextMesh fuel_station;
    public TextMesh fuel_low_title;
    public TextMesh global_fuel_count;
    /// <summary>
    /// Sized 3 here, but UpdateFuelButtons walks whatever length the Inspector assigns and passes
    /// each index to menu.DoTranslateFuel.
    /// </summary>
    public TextMesh[] fuel_buy_labels = new TextMesh[3]; 
    public TextMesh fuel_low_buy_text;
    public TextMesh fuel_low_go_text;

    // HARVESTER MODULE
    public TextMesh harv_module_text;

    public TextMesh[] donate_ios_x_price;
    public TextMesh[] donate_x;
    public TextMesh donate_all;
	public TextMesh donate_free;
	public TextMesh donate_adv_ios;
	
	
	public TextMesh donate_free_Ios;
	
	public GameObject vkontakte_button;
	public GameObject facebook_button;
    public GameObject twitter_button;
	public GameObject vkontakte_button_share;
    public GameObject butt_share;
	public TextMesh lanlazoTM;
	public GameObject rss_button;
	public TextMesh menu_loading;
	public TextMesh LanlazoSplashText;
	
    /// <summary>
    /// Static, so it outlives this component; Localize sets each key, so filling it again in one
    /// process replaces the texts.
    /// </summary>
    public static Dictionary<string, string> words = new Dictionary<string, string>();

    /// <summary>
    /// Asks Java's default Locale for its language name written in English (getDisplayLanguage with
    /// Locale.US), so a Russian device yields "Russian" whatever its UI language; the three JNI
    /// proxies are disposed before returning.
    /// </summary>
    public static string GetApplicationSystemLanguageName()
    {
        AndroidJavaClass cls = new AndroidJavaClass( "java/util/Locale" );
        AndroidJavaObject locale = cls.CallStatic<AndroidJavaObject>( "getDefault" );
        AndroidJavaObject usLocale = cls.GetStatic<AndroidJavaObject>( "US" );
        string languageName = locale.Call<string>( "getDisplayLanguage", usLocale );
        usLocale.Dispose(); locale.Dispose(); cls.Dispose();

        return languageName;
    }
    /// <summary>
    /// Repeats the same Locale lookup, then parses the English name into a SystemLanguage member.
    /// Enum.Parse is case-sensitive here, so "English" maps to SystemLanguage.English, while a name
    /// with no matching member throws and the catch returns SystemLanguage.Unknown.
    /// </summary>
    public static SystemLanguage GetApplicationSystemLanguage()
    {
        SystemLanguage retVal;
        AndroidJavaClass cls = new AndroidJavaClass( "java/util/Locale" );
        AndroidJavaObject locale = cls.CallStatic<AndroidJavaObject>( "getDefault" );
        AndroidJavaObject usLocale = cls.GetStatic<AndroidJavaObject>( "US" );
        string languageName = locale.Call<string>( "getDisplayLanguage", usLocale );
        usLocale.Dispose(); locale.Dispose(); cls.Dispose();

        try
        {
            retVal = (SystemLanguage)Enum.Parse( typeof( SystemLanguage ), languageName );
        }
        catch
        {
            retVal = SystemLanguage.Unknown;
        }
        return retVal;
    }
	void Start () {
        Debug.Log("Translate");
        IniParser ini = new IniParser();
        languages = ini.EnumSections();
	    string system_lang = GetApplicationSystemLanguageName();
        string SSLSTLocalized = String.Empty;

        // Strips the "Android OS " prefix and converts only the first remaining character, so
        // "Android OS 4.4.2 / API-19" gives 4; the value is only logged.
        string osPart = SystemInfo.operatingSystem; 
        osPart = osPart.Replace("Android OS ", string.Empty);
        int osValue = Convert.ToInt32(osPart[0].ToString());

        Debug.Log("AndroidOS = " + SystemInfo.operatingSystem);
        Debug.Log("AndroidOS fin = " + osValue);

        Debug.Log("System Lang = " + system_lang.ToUpper());
        Debug.Log("All LAngs:");
        foreach (string lang in languages)
        {
            Debug.Log(lang);
        }
        Debug.Log("Localize");
        // Membership is tested on the upper-cased name ("Russian" becomes "RUSSIAN"), while
        // Localize receives the name unchanged; with no match the English section is used.
        if (Array.IndexOf(languages, system_lang.ToUpper()) == -1)
            Localize("English");
        else
            Localize(system_lang);
        Debug.Log("Localize fin");

        Debug.Log("OS = " + SystemInfo.operatingSystem);

        Debug.Log("system_lang = " + system_lang);
        // Only the exact names "Russian" and "Ukrainian" read the SSLSTRU key; every other
        // language reads SSLST.
        if (system_lang != "Russian" && system_lang != "Ukrainian")
        {
            Debug.Log("Properties.Get");
            SSLSTLocalized = TalriNix.SDK.Properties.Get("SSLST", String.Empty);
            Debug.Log("Properties.Get fin");
            
            // Moves the facebook, twitter and rss buttons 0.8 local units right. This runs before
            // the SetActive calls below, so it also applies to buttons that end up hidden.
            facebook_button.transform.localPosition = new Vector3(facebook_button.transform.localPosition.x + 0.8f, facebook_button.transform.localPosition.y, facebook_button.transform.localPosition.z);
            twitter_button.transform.localPosition = new Vector3(twitter_button.transform.localPosition.x + 0.8f, twitter_button.transform.localPosition.y, twitter_button.transform.localPosition.z);
            rss_button.transform.localPosition = new Vector3(rss_button.transform.localPosition.x + 0.8f, rss_button.transform.localPosition.y, rss_button.transform.localPosition.z);
        }
        else
        {
            SSLSTLocalized = TalriNix.SDK.Properties.Get("SSLSTRU", String.Empty);
        }
        Debug.Log("system_lang");

        // An empty flag string hides the vkontakte, twitter, facebook and share buttons. The early
        // return skips the rss check, so rss_button keeps the state it has in the scene.
        if (SSLSTLocalized == String.Empty)
        {
            vkontakte_button.SetActive(false);
            vkontakte_button_share.SetActive(false);
            twitter_button.SetActive(false);
            facebook_button.SetActive(false);
            butt_share.SetActive(false);
            return;
        }
        else
        {
            Debug.Log("SSLSTLocalized = " + SSLSTLocalized);
            // Each of the first three characters switches one group: position 0 both vkontakte
            // buttons, 1 twitter, 2 facebook. A '0' hides the group and any other character shows
            // it; butt_share is left as it is on this path.
            if(SSLSTLocalized[0] == '0')
            {
                vkontakte_button.SetActive(false);
                vkontakte_button_share.SetActive(false);
            }
            else
            {
                vkontakte_button.SetActive(true);
                vkontakte_button_share.SetActive(true);
            }
            if (SSLSTLocalized[1] == '0')
            {
                twitter_button.SetActive(false);
            }
            else
            {
                twitter_button.SetActive(true);
            }
            if (SSLSTLocalized[2] == '0')
            {
                facebook_button.SetActive(false);
            }
            else
            {
                facebook_button.SetActive(true);
            }
        }
        // Reached only with a non-empty flag string: rss_button is shown when the SARTEN0 value is
        // non-empty.
        rss_button.SetActive(TalriNix.SDK.Properties.Get("SARTEN0", String.Empty) != String.Empty);
    }

    /// <summary>
    /// Can be called again at runtime to switch language. Keys found in the previous section but
    /// absent from the new one keep their old value in words, and SetWords then refreshes every
    /// mesh.
    /// </summary>
    public void Localize(string language)
    {
        Debug.Log("language = " + language);
        IniParser ini = new IniParser();
        string[] settings = ini.EnumSection(language);
        Debug.Log("Localize foreach ");
        foreach (string setting in settings)
        {
            words[setting] = ini.GetSetting(language, setting);
        }
        Debug.Log("Localize foreach  fin");
        SetWords();
        Debug.Log("Localize SetWords");
    }

    /// <summary>
    /// Pushes the current translations into the meshes and runs after Localize has filled words.
    /// Every line dereferences a field, so each field used here must be assigned in the Inspector.
    /// </summary>
    private void SetWords()
    {
        menu.LoadingText = menu.DoTranslate("LOADING");
        menu.LoadingAmazonTextMesh.text = menu.LoadingText;
        menu_loading.text = menu.DoTranslate("LOADING");
        don_item_text.text = menu.DoTranslate("BTN_DONATE");
        tutorial.text	= menu.DoTranslate("TUTORIAL");
        credits.text	= menu.DoTranslate("CREDITS");
		reset_profile.text	= menu.DoTranslate("RESET_PROFILE");
		loading.text	= menu.DoTranslate("LOADING");
        results.text	= menu.DoTranslate("RESULTS");
        pause.text		= menu.DoTranslate("PAUSE");
        buy.text		= menu.DoTranslate("BUY");
        exit.text		= menu.DoTranslate("EXIT");
        continue_.text 	= menu.DoTranslate("CONTINUE");
        final_title.text= menu.DoTranslate("FINAL_TITLE");
        distance.text	= menu.DoTranslate("DISTANCE");
        kills.text		= menu.DoTranslate("KILLS");
        coins.text		= menu.DoTranslate("COINS");
        points.text		= menu.DoTranslate("POINTS1");
        exit_title.text	= menu.DoTranslate("REALLY_EXIT");
        stats.text		= menu.DoTranslate("STATS");
        

        rank_text.text 					= menu.DoTranslate("RANK_TEXT");
        rating_header_nickname.text 	= menu.DoTranslate("RATING_NICKNAME");
        rating_header_scores.text 		= menu.DoTranslate("RATING_SCORES");

        skin_title.text = menu.DoTranslate("SELECT_SKIN");

        // The version line is the translated label, a space and menu.game_version. The credit
        // headings below are wrapped in hyphens, so a translation "Music" shows as "-Music-".
        c_version.text = menu.DoTranslate("VERSION") + " " + menu.game_version;
        c_programmer.text = "-" + menu.DoTranslate("PROGRAMMING") + "-";
        c_art.text = "-" + menu.DoTranslate("ART") + "-";
        c_producing.text = "-" + menu.DoTranslate("PRODUCING") + "-";
        c_music.text = "-" + menu.DoTranslate("MUSIC") + "-";
        c_sounds.text = "-" + menu.DoTranslate("SOUNDS") + "-";
        c_porting.text = "-" + menu.DoTranslate("PORTING") + "-";
        c_testing.text = "-" + menu.DoTranslate("TESTING") + "-";
        c_thanks.text = "-" + menu.DoTranslate("SPECIAL_THANKS") + "-";

        harv_module_text.text = menu.DoTranslate("HARV_MODULE");
        
		// These helpers run after the single meshes. TranslateFuel ends by calling
		// UpdateFuelButtons, so the fuel purchase labels also follow the language.
		TranslateDonate();
		TranslateAchieves();
        TranslateStats();
        TranslateFuel();
    }

    /// <summary>
    /// Fills donate_x by index through menu.DoTranslateDonate. It reuses FREE_DON_BTN for both free
    /// buttons and BTN_DONATE for the iOS advert button.
    /// </summary>
    private void TranslateDonate()
    {
        for (int i = 0; i < donate_x.Length; i++)
        {
            donate_x[i].text = menu.DoTranslateDonate("DONATE_X", i);
        }
        donate_all.text = menu.DoTranslate("DONATE_ALL");
		donate_free.text = menu.DoTranslate("FREE_DON_BTN");
		donate_free_Ios.text = menu.DoTranslate("FREE_DON_BTN");
		donate_adv_ios.text = menu.DoTranslate("BTN_DONATE");
		lanlazoTM.text = menu.DoTranslate("LANLAZO");
		LanlazoSplashText.text = menu.DoTranslate("LANLAZO_SPLASH");
		
		
		// The price meshes are cleared to empty strings rather than translated.
		foreach(TextMesh tm in donate_ios_x_price)
		{
			tm.text = string.Empty;
		}
    }
    private void TranslateAchieves()
    {
        // Starts at 1, so the keys run from ACH_1 to ACH_(n-1): with 5 elements it sets ACH_1 to
        // ACH_4 and the matching ACH_i_PRIZE texts.
        for (int i = 1; i < achieves.Length; i++)
        {
            achieves[i].text = menu.DoTranslateAchievs("ACH_" + i, i);
            achieves_prize[i].text = menu.DoTranslate("ACH_" + i + "_PRIZE");
        }
    }
    private void TranslateStats()
    {
        // Keys STATS_1 onward, one per element after index 0.
        for (int i = 1; i < stats_table.Length; i++)
        {
            stats_table[i].text = menu.DoTranslate("STATS_" + i);
        }
    }

    private void TranslateFuel()
    {
        fuel_info_title.text = menu.DoTranslate("FUEL_INFO_TITLE");
        fuel_global.text = menu.DoTranslate("FUEL_GLOBAL");
        fuel_car.text = menu.DoTranslate("FUEL_CAR");
        fuel_station.text = menu.DoTranslate("FUEL_STATION");

        fuel_low_title.text = menu.DoTranslate("FUEL_LOW_TITLE");
        // global_fuel_count .text - хранится в редакторе, т.к. не переводится
        fuel_low_buy_text.text = menu.DoTranslate("FUEL_LOW_BUY_YES");
        fuel_low_go_text.text = menu.DoTranslate("FUEL_LOW_BUY_NO");

        UpdateFuelButtons();
    }

    /// <summary>
    /// Public so callers can refresh only the fuel purchase labels; each index i goes to
    /// menu.DoTranslateFuel with the key FUEL_BUY_X.
    /// </summary>
    public void UpdateFuelButtons()
    {
        for (int i = 0; i < fuel_buy_labels.Length; i++)
        {
            fuel_buy_labels[i].text = menu.DoTranslateFuel("FUEL_BUY_X", i);
        }
    }
}
