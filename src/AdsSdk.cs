using System;
using UnityEngine;

public class AdsSdk : MonoBehaviour
{
	private AdsSdkBridge sdkBridge;

	public bool debug = false;
	public string AndroidFullscreenPlaceId;
	public string AndroidTopPlaceId;
	public string AndroidBottomPlaceId;
	public string IOsFullscreenPlaceId;
	public string IOsTopPlaceId;
	public string IOsBottomPlaceId;

	public AdsSdkBridge sdk {
		get {
			if (sdkBridge == null)
				sdkBridge = CreateSdkBridge();
			return sdkBridge;
		}
	}

	AdsSdkBridge CreateSdkBridge ()
	{
		AdsSdkBridge bridge = null;
		#if UNITY_ANDROID
		{
			var bridgeAndroid = new AdsSdkBridgeAndroid();
			bridgeAndroid.defaultFullscreenPlaceId = AndroidFullscreenPlaceId;
			bridgeAndroid.defaultTopPlaceId = AndroidTopPlaceId;
			bridgeAndroid.defaultBottomPlaceId = AndroidBottomPlaceId;
			bridge = bridgeAndroid;
		}
		#endif
		if (bridge == null)
			bridge = new AdsSdkBridge ();
		bridge.defaultDebug = debug;
		bridge.gameObject = gameObject;
		return bridge;
	}

	void OnApplicationPause (bool pause) { if (sdkBridge != null) sdkBridge.OnApplicationPause(pause); }
	void OnApplicationFocus (bool focus) { if (sdkBridge != null) sdkBridge.OnApplicationFocus(focus); }
	void OnApplicationQuit () { if (sdkBridge != null) sdkBridge.OnApplicationQuit(); }
	void OnDestroy () { if (sdkBridge != null) sdkBridge.OnDestroy(); }
	void Update () { if (sdkBridge != null) sdkBridge.Update(); }
	void ExecuteMessage (String message) { Debug.Log("ExecuteMessage. " + message); if (sdkBridge != null) sdkBridge.OnMessage(message); }
}

public enum AdsBannerSize	{ Size320x50, Size728x90 }
public enum AdsHorizontalGravity { Left, Right, Center }
