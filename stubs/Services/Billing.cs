// Stand-in for the Gamesure billing SDK. It is not available, and a purchase answers an unpaid
// status; only a test's own call (Pay) makes the next purchase succeed.
using UnityEngine;

namespace GSGroupSdk
{
	public class InAppPurchase
	{
		public string status, id, receipt;
	}
}

namespace Assets.Scripts.GSsdk
{
	public static class GsSdk
	{
		public static int[] gs_donate_table = new int[] { 2000, 5000, 12000, 120000, 0, 0 };
		static bool payNext;

		public static bool IsAvailable() { return false; }
		public static void Init() { }
		public static void Autorization() { }
		public static void DeInit() { }

		/// <summary>For a test: the next purchase is paid.</summary>
		public static void Pay() { payNext = true; }

		public static GSGroupSdk.InAppPurchase InitAppPurchase(string sku)
		{
			Player.Report("Gamesure purchase " + sku);
			bool paid = payNext;
			payNext = false;
			return new GSGroupSdk.InAppPurchase { status = paid ? "success" : "unpaid", id = sku, receipt = string.Empty };
		}

		public static void SetConsumablePurchase(string id, string receipt) { }
	}
}
