/*
 * Bridges the SponsorPay plugin into the game's coin economy as a Unity component. Start
 * subscribes the handlers, starts the plugin with the device id and asks for any coins already
 * earned. Update polls the static Menu.isOfferwall flag, opens the offer wall and requests the
 * coin delta again. The received delta is added to JCar.credits, and Menu's flags are set so it
 * redraws the coin display.
 */
using UnityEngine;
using System;
using SponsorPay;

public class SponsorPayZD : MonoBehaviour
{
    public static bool SP = true;
	private string appId = "YOUR_APP_ID";
	private string securityToken = "YOUR_SECURITY_TOKEN";
	private string customCurrencyName = "Coins";
	private string userId; 
	private SponsorPayPlugin sponsorPayPlugin;

	public string coinsLabel = "0";
	public string errorMessage = string.Empty;

 	void Start()
	{
        // Turning the component off stops Unity from calling Update, so the plugin is never
        // started or used while IsEnabled is false.
        if (!IsEnabled)
        {
            this.enabled = false;
            return;
        }
        sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
        // The handlers are attached before Start and the first RequestNewCoins, so a reply to that
        // first request has somewhere to go.
        sponsorPayPlugin.OnDeltaOfCoinsReceived += OnSPDeltaOfCoinsReceived;
        sponsorPayPlugin.OnDeltaOfCoinsRequestFailed += OnSPDeltaOfCoinsRequestFailed;
        sponsorPayPlugin.OnNativeExceptionReceived += OnNativeExceptionReceivedFromSDK;
        userId = SystemInfo.deviceUniqueIdentifier;
        sponsorPayPlugin.Start( appId, userId, securityToken );

        requestNewCoins();
    }

    void Update()
    {
        if (!IsEnabled)
            return;

        if (Menu.isOfferwall)
        {
            launchOfferWall();
            // Clearing the flag makes each request from Menu open the wall once rather than on
            // every frame.
            Menu.isOfferwall = false;
            requestNewCoins();
        }
    }

    private void launchOfferWall()
    {
        userId = SystemInfo.deviceUniqueIdentifier;
        sponsorPayPlugin.LaunchOfferWall( customCurrencyName );
    }

	public void OnNativeExceptionReceivedFromSDK(string message)
 	{
        this.errorMessage = message;
   	}

	private void requestNewCoins()
 	{
	 sponsorPayPlugin.RequestNewCoins( customCurrencyName );
	}
 
	public void OnSPDeltaOfCoinsReceived(double deltaOfCoins, string lastTransactionId)
	{
 			coinsLabel = "Delta of coins: " + deltaOfCoins + ". Transaction ID: " + lastTransactionId;
			// The cast truncates a fractional delta, so 2.7 coins counts as 2. free_coins keeps
			// only the latest delta, not a running total.
			free_coins = (int)deltaOfCoins;
			JCar.credits+= (int)deltaOfCoins;
			// Coins above Menu.max_coins are added to the stored "Limit" value, which raises the
			// maximum to the balance; the balance itself keeps them.
			if (JCar.credits > Menu.max_coins)
			{
				// For example, with max_coins 1000 and credits going from 900 to 1200, Limit grows
				// by 200 and max_coins becomes 1200.
				int plus_coins = PlayerPrefs.GetInt("Limit");
				PlayerPrefs.SetInt("Limit", plus_coins + JCar.credits - Menu.max_coins);
				Menu.max_coins = JCar.credits;
			}
			Menu.NeedUpdate = true;
			Menu.CoinsOnly = true;
	}

	public void OnSPDeltaOfCoinsRequestFailed(RequestError error)
 	{
		// A failed request only changes the label; credits and Menu flags stay as they are.
		coinsLabel = String.Format("Delta of coins request failed.\nError Type: {0}\nError Code: {1}\nError Message: {2}", error.Type, error.Code, error.Message);     	 
 	}

    public static int free_coins = 0;
    public static bool IsEnabled = false;
    }
