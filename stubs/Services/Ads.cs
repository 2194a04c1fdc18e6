// Stand-ins for the ad networks (Chartboost, Presage, SuperSonic, AdMob). No ad is ever ready;
// what the game asks of them is recorded through Player.Report.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class Chartboost
	{
		public static bool hasInterstitial(CBLocation location) { return false; }
		public static void cacheInterstitial(CBLocation location) { Player.Report("Chartboost cache interstitial " + location); }
		public static void showInterstitial(CBLocation location) { Player.Report("Chartboost show interstitial " + location); }
	}
}

public static class WPresage
{
	public interface IADHandler
	{
		void OnAdNotFound();
		void OnAdFound();
		void OnAdClosed();
	}

	public static void Initialize() { Player.Report("Presage initialized"); }

	/// <summary>No ad is found.</summary>
	public static void AdToServe(string type, IADHandler handler)
	{
		Player.Report("Presage ad to serve " + type);
		if (handler != null) handler.OnAdNotFound();
	}
}

public static class SuperSonicAndroid
{
	public static void showOfferWall(string appKey, string userId, bool debug, Dictionary<string, object> parameters)
	{
		Player.Report("SuperSonic offer wall");
	}
}

/// <summary>The AdMob banner: it keeps whether it was asked to show.</summary>
public class AdMob : MonoBehaviour
{
	public bool visible;
	public void SetVisibility(bool visible) { this.visible = visible; }
}
