/*
 * Keeps a persistent object that polls each frame until the SDK core reports it is ready, then
 * once per run creates the profile, starts server articles, picks the UI language and registers
 * the purchase callback. With ShowBanners off, AdReady is set at once; otherwise a coroutine
 * enables the configured ad objects before setting it. The static nam, rec and pos arrays hold
 * leaderboard text: slots 0 to 9 hold the fetched top list and slot 10 holds the player's
 * submitted result.
 */
using UnityEngine;
using System.Collections;
using System;
using TalriNix.SDK.ForwardClasses;

public class SDKMain : MonoBehaviour {
#region "SponsorPay settings"

	public GameObject ChartBoost = null;
	public GameObject Lanlazo = null;
	public GameObject SponsorPayGO = null;

#endregion
//************************************************************************************************************ ** переменные																										
	public static bool sdk_init = false;
	public static string[] nam = new string[11];
	public static string[] rec = new string[11];
	public static string[] pos = new string[11];
	
//***** LB *********************************************************************************************************	
	
	void Start () {
		DontDestroyOnLoad(this);
	}
	
	void Update () {
		InitProfile ();
	}
    
	public static bool ShowBanners = true;
	public static bool AdReady = false;
    
	private void InitProfile()
	{ 
		// sdk_init is static, so this setup runs once per app run even when scenes reload.
		if(TalriNix.SDK.ForwardClasses.Core.Initialized() && !sdk_init)
		{
			TalriNix.SDK.ForwardClasses.ProfileManager.createProfile();
			TalriNix.SDK.ForwardClasses.ServerArticles.init(0, null); 
			sdk_init = true;
			setSysLang ();
			TalriNix.SDK.ForwardClasses.ProfileManager.registerPurchaseCallback(Menu.BuyChallBack);
			if(ShowBanners){
				StartCoroutine(Init3RD());
			} else {
				AdReady = true;
			} 
        }
    }
	
	
	
	private IEnumerator Init3RD() {
		// An empty PermBanners property skips every ad object and marks ads ready immediately.
		if (TalriNix.SDK.Properties.Get("PermBanners", String.Empty) == String.Empty) {
			AdReady = true;
			yield break;
		}
		yield return null;
		// Each ad object is enabled only if it is assigned in the Inspector and its property key
		// is non-empty, and the coroutine waits one frame after each one it enables.
		if (ChartBoost != null && TalriNix.SDK.Properties.Get("CHARTBOOSTID", String.Empty) != String.Empty) {
			Debug.Log("Activate ChartBoost");
			ChartBoost.SetActive(true);
			yield return null;
		} 
		if (Lanlazo != null && TalriNix.SDK.Properties.Get("Lanlazo", String.Empty) != String.Empty) {
			Debug.Log ("Activate Lanlazo");
			Lanlazo.SetActive(true);
			yield return null;
		} 
		if (SponsorPayGO != null && TalriNix.SDK.Properties.Get("Fyber", String.Empty) != String.Empty) {
			Debug.Log ("Activate SponsorPay(Fyber)");
			SponsorPayGO.SetActive(true);
			yield return null;
		}
		yield return null;
		Debug.Log ("Init3RD fin");
		AdReady = true;
	}

	
	void VoidChallBack(int i1,int i2)
	{
		
	}
	void load_byte(byte[] a) // функции сохранения
	{
	}
	
	byte[] save_byte()
	{
		byte[] a = new byte[6]{1,4,4,5,0,7};
		
		
		return a;
	}
	
	public static void onSubmitScoresResult( int error_code, int global_pos, int month_pos, int week_pos )//отправка инфы о новом рекорде
	{
		// Slot 10 takes the global position in pos, the month position in nam and the week
		// position in rec.
		pos[10] = global_pos.ToString();
		nam[10] = month_pos.ToString();
		rec[10] = week_pos.ToString();
	}
	public static void onGetScoresResult(int error_code, int[] positions, string[] names, long[] records )//запрос топа
	{
		// Copies exactly ten entries, so each array passed must hold at least ten or the indexing
		// throws; error_code is not checked.
		for(int i = 0;i < 10;i++)
		{
			pos[i] = positions[i].ToString();
			nam[i] = names[i].ToString();
			rec[i] = records[i].ToString();
		}
	}
	
	private void setSysLang()
	{
		string str = String.Empty;
		string lang = "en";
		str = Translate.GetApplicationSystemLanguage ().ToString ();
		Debug.Log ("SysLang str = " + str);
		// Maps the system language name to a localization code: Ukrainian shares ru with Russian,
		// Spanish maps to sp, and any unlisted language falls back to en.
		if (str == "Russian") {
			lang = "ru";
		} else if (str == "English") {
			lang = "en";
		} else if (str == "German"){
			lang = "de";
		} else if (str == "Portuguese"){
			lang = "pt";
		} else if (str == "Polish"){
			lang = "pl";
		} else if (str == "Italian"){
			lang = "it";
		} else if (str == "Spanish"){
			lang = "sp";
		} else if (str == "Ukrainian"){
			lang = "ru";
		} else if (str == "Japanese"){
			lang = "ja";
		} else {
			lang = "en";
		}

		Strings.activateLocalization (lang);
	}
}
