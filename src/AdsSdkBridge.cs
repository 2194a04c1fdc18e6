/*
 * Defines the platform-neutral ad interface whose virtual methods do nothing, so FullscreenIsReady
 * reports false and calls are ignored where no platform subclass is created. Overloads without a
 * place id fill in the default fields and delegate to the virtual version. Subclasses report ad
 * events through RunOnMainThread, and the queued callbacks only run when Update drains the queue.
 */
using System;
using System.Collections.Generic;

public class AdsSdkBridge
{
	/// <summary>
	/// Ad event callbacks; subclasses enqueue these rather than invoking them, so handlers run
	/// inside Update. Only the Fullscreen group has a close event.
	/// </summary>
	public Action Fullscreen_OnBannerLoaded;
	public Action Fullscreen_OnBannerLoadError;
	public Action Fullscreen_OnBannerNoAd;
	public Action Fullscreen_OnBannerClick;
	public Action Fullscreen_OnBannerClose;
	public Action Top_OnBannerLoaded;
	public Action Top_OnBannerLoadError;
	public Action Top_OnBannerNoAd;
	public Action Top_OnBannerClick;
	public Action Bottom_OnBannerLoaded;
	public Action Bottom_OnBannerLoadError;
	public Action Bottom_OnBannerNoAd;
	public Action Bottom_OnBannerClick;

	public string defaultFullscreenPlaceId;
	public string defaultTopPlaceId;
	public string defaultBottomPlaceId;
	public string defaultServer;
	public bool defaultDebug;
	public UnityEngine.GameObject gameObject;

	/// <summary>
	/// Shared between the thread calling RunOnMainThread and the one calling Update; every access
	/// takes a lock on the list itself.
	/// </summary>
	protected List<Action> actionsForMainThread = new List<Action>();

	public virtual void Init (string server, bool debug) {}
	public void Init () { Init(defaultServer, defaultDebug); }

	public virtual void LoadFullscreen (string placeId) {}
	public void LoadFullscreen () { LoadFullscreen(defaultFullscreenPlaceId); }

	public virtual void ShowFullscreen () {}
	public virtual bool FullscreenIsReady () { return false; }

	public virtual void ShowTopBanner (string placeId, AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update) {}
	public void ShowTopBanner (AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update) { ShowTopBanner(defaultTopPlaceId, bannerSize, horizontalGravity, update); }
	/// <summary>
	/// The WithSize overloads fix the gravity to Center.
	/// </summary>
	public void ShowTopBannerWithSize (String placeId, AdsBannerSize bannerSize, bool update) { ShowTopBanner(placeId, bannerSize, AdsHorizontalGravity.Center, update); }
	public void ShowTopBannerWithSize (AdsBannerSize bannerSize, bool update) { ShowTopBannerWithSize(defaultTopPlaceId, bannerSize, update); }
	public virtual void HideTopBanner () {}

	public virtual void ShowBottomBanner (string placeId, AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update) {}
	public void ShowBottomBanner (AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update) { ShowBottomBanner(defaultBottomPlaceId, bannerSize, horizontalGravity, update); }
	public void ShowBottomBannerWithSize (String placeId, AdsBannerSize bannerSize, bool update) { ShowBottomBanner(placeId, bannerSize, AdsHorizontalGravity.Center, update); }
	public void ShowBottomBannerWithSize (AdsBannerSize bannerSize, bool update) { ShowBottomBannerWithSize(defaultBottomPlaceId, bannerSize, update); }
	public virtual void HideBottomBanner () {}

	public virtual void OnApplicationFocus (bool focus) {}
	public virtual void OnApplicationPause (bool pause) {}
	public virtual void OnApplicationQuit () {}
	public virtual void OnDestroy () {}

	protected void RunOnMainThread (Action action)
	{
		lock(actionsForMainThread) {
			actionsForMainThread.Add(action);
		}
	}

	public void Update ()
	{
		List<Action> actions = null;
		lock (actionsForMainThread) {
			// Copying and clearing under the lock lets the actions run without holding it, so an
			// action that enqueues another does not block; that new action runs on the next
			// Update.
			actions = new List<Action>(actionsForMainThread);
			actionsForMainThread.Clear();
		}
		if (actions != null)
			foreach (Action action in actions)
				if (action != null) action();
	}

	public virtual void OnMessage (String message) {} 
}
