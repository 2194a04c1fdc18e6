// Stand-ins for the offer walls (SponsorPay/Fyber, TrialPay). No ad is ready and no coins come;
// launches are recorded through Player.Report.
using System;
using UnityEngine;

namespace SponsorPay
{
	public class RequestError
	{
		public string Type, Code, Message;
	}

	public class SponsorPayPlugin
	{
		public event Action<double, string> OnDeltaOfCoinsReceived;
		public event Action<RequestError> OnDeltaOfCoinsRequestFailed;
		public event Action<string> OnNativeExceptionReceived;

		public void Start(string appId, string userId, string securityToken) { }
		/// <summary>
		/// RequestNewCoins raises neither OnDeltaOfCoinsReceived nor OnDeltaOfCoinsRequestFailed
		/// here, whereas the real plugin answers a request through one of those events.
		/// </summary>
		public void RequestNewCoins(string currencyName) { }
		public void LaunchOfferWall(string currencyName) { Player.Report("SponsorPay offer wall " + currencyName); }
		public void RequestInterstitialAds() { Player.Report("SponsorPay request interstitial"); }
		public void ShowInterstitialAd() { Player.Report("SponsorPay show interstitial"); }
		public void StartBrandEngage() { Player.Report("SponsorPay brand engage"); }
	}
}

public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
	static SponsorPay.SponsorPayPlugin instance;
	public static SponsorPay.SponsorPayPlugin PluginInstance { get { return instance ?? (instance = new SponsorPay.SponsorPayPlugin()); } }
	public static bool ready;
}

public interface ITrialpayIntegration
{
	void setSid(string sid);
	void registerUnitySendMessage(string objectName, string methodName);
	void registerVic(string touchPoint, string vic);
	void enableBalanceCheck();
	int withdrawBalance(string touchPoint);
	void open(string touchPoint);
}

public class TrialpayIntegration : ITrialpayIntegration
{
	static readonly TrialpayIntegration instance = new TrialpayIntegration();
	public static ITrialpayIntegration getInstance() { return instance; }
	public void setSid(string sid) { }
	public void registerUnitySendMessage(string objectName, string methodName) { }
	public void registerVic(string touchPoint, string vic) { }
	public void enableBalanceCheck() { }
	public int withdrawBalance(string touchPoint) { return 0; }
	public void open(string touchPoint) { Player.Report("TrialPay offer wall " + touchPoint); }
}
