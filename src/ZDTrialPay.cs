using UnityEngine;

/**
 * VIC - Your Visitor Interaction Code that you received from Trialpay
 * TOUCH_POINT - Name of your Virtual Currency Package that you received from Trialpay
 **/
public class ZDTrialPay : MonoBehaviour 
{
	private const string VIC = "YOUR_TRIALPAY_VIC";
	private const string TOUCH_POINT = "coins";
	private static ITrialpayIntegration trialpay;
	
    /// <summary>
    /// Centred half-screen box using integer division. For 800x480 it is x 200, y 120, w 400, h
    /// 240.
    /// </summary>
    static Rect rectangle;
	void Start () 
	{
        rectangle.x = Screen.width / 4;
        rectangle.y = Screen.height / 4 ;
        rectangle.width = Screen.width / 2;
        rectangle.height = Screen.height / 2;


		if(Application.platform == RuntimePlatform.Android)
		{
			trialpay = TrialpayIntegration.getInstance();
			trialpay.setSid(SystemInfo.deviceUniqueIdentifier);
			// Trialpay calls back through SendMessage on this GameObject's name, so renaming the
			// object stops TrialpayMessage being called.
			trialpay.registerUnitySendMessage(this.name, "TrialpayMessage");
			trialpay.registerVic(TOUCH_POINT, VIC);
			trialpay.enableBalanceCheck();
		}
	}
	
	/// <summary>
	/// Withdraws the whole pending balance into credits. Credits are not capped, but the excess
	/// over Menu.max_coins is added to the "Limit" pref; with max 1000 and credits 1050, Limit
	/// grows by 50.
	/// </summary>
	void TrialpayMessage(string message) 
	{
		if(message == "balance_update") 
		{
			int newBalance = trialpay.withdrawBalance(TOUCH_POINT);
			Debug.Log("TrialpayMessage = balance_update : " + newBalance);
            JCar.credits += newBalance;
            if (JCar.credits > Menu.max_coins)
            {
                int limit_coins = PlayerPrefs.GetInt("Limit");
                PlayerPrefs.SetInt("Limit", limit_coins + (JCar.credits - Menu.max_coins));
            }
            Menu.NeedUpdate = true;
            Menu.CoinsOnly = true;
		}
	}

	/// <summary>
	/// Works only on Android, where Start has already assigned trialpay.
	/// </summary>
	public static void Show() 
	{	
		if(Application.platform == RuntimePlatform.Android)
		{
			trialpay.open(TOUCH_POINT);
		}
	}
}
