/*
 * Implements the ad interface on Android by forwarding each call to a Java object created through
 * Unity's JNI wrappers. Construction builds that object from the current activity and registers
 * one Java runnable per ad event; each runnable queues the matching event field for Update. Every
 * method uses the Java object, so calls made after DestroyApi, which nulls it, are not supported;
 * DestroyApi runs from both Dispose and OnDestroy.
 */
using System;
using UnityEngine;


public class AdsSdkBridgeAndroid : AdsSdkBridge, IDisposable
{
	AndroidJavaObject api;

	public AdsSdkBridgeAndroid ()
	{
		CreateApi();
	}

	public void Dispose ()
	{
		DestroyApi();
	}

	public override void OnDestroy ()
	{
		base.OnDestroy();
		DestroyApi();
	}

	protected void CreateApi ()
	{
		// Guard keeps a repeated call from creating a second Java object.
		if (api != null)
			return;

		api = new AndroidJavaObject("com.moneytapp.sdk.android.unity.AdsUnity", GetCurrentActivity());

		// Each delegate reads the event field when the Java side fires it, so handlers added after
		// construction, such as after Init, are still reached.
		AssignEvent("setFullscreenBannerViewListener_onBannerLoaded", delegate() { RunOnMainThread(Fullscreen_OnBannerLoaded); } );
		AssignEvent("setFullscreenBannerViewListener_onBannerLoadError", delegate() { RunOnMainThread(Fullscreen_OnBannerLoadError); } );
		AssignEvent("setFullscreenBannerViewListener_onBannerNoAd", delegate() { RunOnMainThread(Fullscreen_OnBannerNoAd); } );
		AssignEvent("setFullscreenBannerViewListener_onBannerClick", delegate() { RunOnMainThread(Fullscreen_OnBannerClick); } );
		AssignEvent("setFullscreenBannerViewListener_onBannerClose", delegate() { RunOnMainThread(Fullscreen_OnBannerClose); } );
		AssignEvent("setTopBannerViewListener_onBannerLoaded", delegate() { RunOnMainThread(Top_OnBannerLoaded); } );
		AssignEvent("setTopBannerViewListener_onBannerLoadError", delegate() { RunOnMainThread(Top_OnBannerLoadError); } );
		AssignEvent("setTopBannerViewListener_onBannerNoAd", delegate() { RunOnMainThread(Top_OnBannerNoAd); } );
		AssignEvent("setTopBannerViewListener_onBannerClick", delegate() { RunOnMainThread(Top_OnBannerClick); } );
		AssignEvent("setBottomBannerViewListener_onBannerLoaded", delegate() { RunOnMainThread(Bottom_OnBannerLoaded); } );
		AssignEvent("setBottomBannerViewListener_onBannerLoadError", delegate() { RunOnMainThread(Bottom_OnBannerLoadError); } );
		AssignEvent("setBottomBannerViewListener_onBannerNoAd", delegate() { RunOnMainThread(Bottom_OnBannerNoAd); } );
		AssignEvent("setBottomBannerViewListener_onBannerClick", delegate() { RunOnMainThread(Bottom_OnBannerClick); } );
	}

	protected void DestroyApi ()
	{
		// A second call, from Dispose after OnDestroy or the reverse, finds api null and does
		// nothing.
		if (api != null)
		{
			// Passing null still sends a runnable, one that does nothing, so Java keeps callable
			// listeners while no managed handler is reached.
			AssignEvent("setFullscreenBannerViewListener_onBannerLoaded", null);
			AssignEvent("setFullscreenBannerViewListener_onBannerLoadError", null);
			AssignEvent("setFullscreenBannerViewListener_onBannerNoAd", null);
			AssignEvent("setFullscreenBannerViewListener_onBannerClick", null);
			AssignEvent("setFullscreenBannerViewListener_onBannerClose", null);
			AssignEvent("setTopBannerViewListener_onBannerLoaded", null);
			AssignEvent("setTopBannerViewListener_onBannerLoadError", null);
			AssignEvent("setTopBannerViewListener_onBannerNoAd", null);
			AssignEvent("setTopBannerViewListener_onBannerClick", null);
			AssignEvent("setBottomBannerViewListener_onBannerLoaded", null);
			AssignEvent("setBottomBannerViewListener_onBannerLoadError", null);
			AssignEvent("setBottomBannerViewListener_onBannerNoAd", null);
			AssignEvent("setBottomBannerViewListener_onBannerClick", null);

			api.Dispose();
			api = null;
		}
	}

	protected AndroidJavaObject GetCurrentActivity ()
	{
		// Only the class wrapper is disposed; the activity object is returned to the caller.
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		unity.Dispose();
		return activity;
	}
	
	protected void AssignEvent (string setter, Action listener)
	{
		// The null check runs when the runnable is invoked, which lets DestroyApi register empty
		// listeners.
		var runnable = new AndroidJavaRunnable(delegate() {
			if (listener != null)
				listener();
		});
		// Requires api to be set; setter names a Java method that takes the runnable.
		api.Call(setter, runnable);
	}

	public override void Init (string server, bool debug)
	{
		api.Call("init", server, debug);
	}

	public override void LoadFullscreen (string placeId)
	{
		api.Call("loadFullscreenBanner", placeId);
	}

	public override void ShowFullscreen ()
	{
		api.Call("showFullscreenBanner");
	}

	public override bool FullscreenIsReady ()
	{
		return api.Call<bool>("fullscreenIsReady");
	}

	protected String BannerSizeAsString (AdsBannerSize bannerSize)
	{
		switch (bannerSize) {
		// Only the first number of the size name is sent, e.g. Size728x90 gives "728"; an enum
		// value outside the cases returns null.
		case AdsBannerSize.Size320x50: return "320"; // 320_50
		case AdsBannerSize.Size728x90: return "728"; // 728_90
		}
		return null;
	}

	protected String HorizontalGravityAsString (AdsHorizontalGravity gravity)
	{
		switch (gravity) {
		case AdsHorizontalGravity.Left:   return "left";
		case AdsHorizontalGravity.Right:  return "right";
		case AdsHorizontalGravity.Center: return "center";
		}
		// A value outside the three cases yields null.
		return null;
	}

	public override void ShowTopBanner (String placeId, AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update)
	{
		// Size and gravity go to Java as strings, with the update flag passed unchanged.
		api.Call("showTopBannerWithSize", placeId, BannerSizeAsString(bannerSize), HorizontalGravityAsString(horizontalGravity), update);
	}

	public override void HideTopBanner ()
	{
		api.Call("hideTopBanner");
	}

	public override void ShowBottomBanner (String placeId, AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update)
	{
		api.Call("showBottomBannerWithSize", placeId, BannerSizeAsString(bannerSize), HorizontalGravityAsString(horizontalGravity), update);
	}

	public override void HideBottomBanner ()
	{
		api.Call("hideBottomBanner");
	}

	public override void OnApplicationFocus (bool focus)
	{
		// The lifecycle overrides log, then pass the state to Java; they arrive through the owning
		// component's Unity handlers.
		Debug.Log("AdsSdkBridgeAndroid.OnApplicationFocus " + focus);
		api.Call("onUnityApplicationFocus", focus);
	}

	public override void OnApplicationPause (bool pause)
	{
		Debug.Log("AdsSdkBridgeAndroid.OnApplicationPause " + pause);
		api.Call("onUnityApplicationPause", pause);
	}

	public override void OnApplicationQuit ()
	{
		Debug.Log("AdsSdkBridgeAndroid.OnApplicationQuit");
		api.Call("onUnityApplicationQuit");
	}
}
