/*
 * Sets up the ad bridge on start and shows a fullscreen ad once one has loaded after
 * ShowFullscreen asks for it.
 */
using UnityEngine;

public class MoneyTap : MonoBehaviour {
	private const int currentServerIndex = 0; //SERVER
	public static AdsSdk adsSdk;
	private string[] servers = new string[] {"https://api.moneytapp.com", "http://rc.staging.example", "http://master.staging.example"};

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
		adsSdk = GetComponent<AdsSdk>();
		adsSdk.sdk.Init(servers[currentServerIndex],true);
		adsSdk.sdk.Fullscreen_OnBannerLoaded += OnFullscreenBannerLoaded;
	}

	/// <summary>
	/// Only starts loading; needs Start to have set adsSdk.
	/// </summary>
	public static void ShowFullscreen(){
		Debug.Log("UnityMoneyTap ShowFullscreen");
		adsSdk.sdk.LoadFullscreen();
	}

	private void OnFullscreenBannerLoaded (){
		// Runs from the bridge queue during Update.
		if (adsSdk.sdk.FullscreenIsReady()){
			Debug.Log("UnityMoneyTap loaded, now show...");
			adsSdk.sdk.ShowFullscreen();
		}else{
			Debug.Log("UnityMoneyTap was not loaded");
		}
	}
}
