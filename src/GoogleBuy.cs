/*
 * Bridges in-app purchases to a Java activity class. Start renames the object and calls InitIAB
 * with the public key. Buy forwards a SKU to launchPurchase, and PayCallBack passes a SKU string
 * on to PayCallBackEvent subscribers.
 */
using UnityEngine;
using System;
public class GoogleBuy : MonoBehaviour {
	
	public delegate void Callback(string arg);
	public static event Action<string> PayCallBackEvent;
	private const string GameObjName="" ;//обхект в которые приходят колбеки  
	AndroidJavaClass IABC;
	public string  Base64EncodedPublicKey;
    public string  PublicCode;


	void Start()
	{
		
		name="GooglePay" ;
		DontDestroyOnLoad(this);
		AndroidJavaClass cls_MainActivity = new AndroidJavaClass("com.talrinix.game.MainActivity");
		AndroidJavaObject activity = cls_MainActivity.CallStatic<AndroidJavaObject>("GetActivity");
       
		Debug.Log("IAB Construct" );
		IABC = new AndroidJavaClass("com.talrinix.game.MainActivity");
		IABC.CallStatic("InitIAB", Base64EncodedPublicKey, "250");
		Debug.Log("InitIAB FIN" );


    }
	void PayCallBack(string SKU)
	{
		if (PayCallBackEvent!=null)
			PayCallBackEvent(SKU);
	}
	
	public void Buy(string SKU)
	{
		Debug.Log("Clicked buy");
        // IABC is assigned only in Start, so Start must run before Buy.
        IABC.CallStatic("launchPurchase", SKU);
	}


	
}
