/*
 * Drives ad visibility from Banners.gameState each frame through three flags: ShowBanners toggles
 * the banner component, showSdkBanner activates SDKServerADObj, and Adinit keeps or stops the
 * fullscreen server ad. This object and SDKServerADObj persist across scene loads so control
 * carries on between scenes.
 */
using UnityEngine;

public class StateChanger : MonoBehaviour {
    public static bool Adinit;
    public static bool ShowBanners;
    public static bool ServerADRunning;
    public GameObject SDKServerADObj;
    
    private AdMob BannerCmp;
    private bool showSdkBanner;
    
	void Start ()
    {
        Adinit = false;
        ShowBanners = false;
        // Because ServerADRunning starts true, the first frame in a state without Adinit issues a
        // stop call.
        ServerADRunning = true;
		BannerCmp = GetComponent<AdMob>();
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(SDKServerADObj);
	}
	
	void Update ()
    {
		// Only window shows banners; menu and selectLevel enable the SDK banner and the server ad;
		// EndOfRace and DonateMenu enable the server ad alone. exitMenu clears only showSdkBanner,
		// so it and any unlisted state keep the other flags from the previous frame.
		switch (Banners.gameState) //try to control banners one method
		{
            case Banners.state.loading:
                ShowBanners =  false;
                showSdkBanner = false;
                Adinit = false;
                break;
            case Banners.state.logo:
                ShowBanners =  false;
                showSdkBanner = false;
                Adinit = false;
                break;
            case Banners.state.window:
                ShowBanners =  true;
                showSdkBanner = false;
                Adinit = false;
                break;
            case Banners.state.game:
                ShowBanners =  false;
                showSdkBanner = false;
                Adinit = false;
                break;
            case Banners.state.selectLevel:
                ShowBanners =  false;
                showSdkBanner = true;
                Adinit = true;
                break;
            case Banners.state.garage:
                ShowBanners =  false;
                showSdkBanner = false;
                Adinit = false;
                break;
            case Banners.state.menu:
                ShowBanners =  false;
                showSdkBanner = true;
                Adinit = true;
                break;
		    case Banners.state.EndOfRace:
                ShowBanners =  false;
                showSdkBanner = false;			
                Adinit = true;
			    TalriNix.SDK.Components.CoreCmp.SDKDraw = true;
			    break;
		    case Banners.state.DonateMenu:
                ShowBanners =  false;
                showSdkBanner = false;            
                Adinit = true;
			    break;
		    case Banners.state.exitMenu:
                showSdkBanner = false;
			    break;
		}
        if (showSdkBanner) {
            // SetActive is called only when the active state actually changes.
            if (!SDKServerADObj.activeSelf) {
                SDKServerADObj.SetActive(true); 
            }
        } else {
            if (SDKServerADObj.activeSelf) {
                SDKServerADObj.SetActive(false);
            }
        }
        // Turning Adinit on only marks the ad as running, with no SDK call here; turning it off
        // stops the fullscreen server ad once and records that it stopped.
        if (Adinit && !ServerADRunning) {
            ServerADRunning = true;
        } else if (!Adinit && ServerADRunning) {
            TalriNix.SDK.Natives.serverADStop((int)TalriNix.SDK.ForwardClasses.ServerAD.BannerType.BANNER_TYPE_FULLSCREEN);
            ServerADRunning = false;
        }
        // The banner shows only when ShowBanners is set, the final window is not active and
        // Banners.other_key is not 329.
        if (ShowBanners && !Banners.final_window_Active && Banners.other_key != 329)
        {
            BannerCmp.SetVisibility(true); 
        } else {
            BannerCmp.SetVisibility(false); 
        }
	}
}
