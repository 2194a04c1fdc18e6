/*
 * Drives the native SDK from the camera's post-render step. Nothing happens until SetInitSDKParams
 * copies settings from a CoreCmp. After that, the first frame loads the native libraries, and
 * later frames call initialize until Core reports it is initialized. From then on, each frame runs
 * update and then draw.
 */
using UnityEngine;

public class DrawCmp : MonoBehaviour {
	private bool		CanInit;
	private bool		SkipFrame;

	private string		locales;
	private bool		separateFiles;
	private int			achievementsCount;
	private int			rmsProtocol;
	private int			xorKey;

	// Use this for initialization
	void Start () {
		CanInit = false;
		SkipFrame = false;
	}

	void OnPostRender() {
		if (!TalriNix.SDK.Components.CoreCmp.SDKDraw) return;

		if (TalriNix.SDK.ForwardClasses.Core.Initialized()) {
			TalriNix.SDK.ForwardClasses.Core.update();
			TalriNix.SDK.ForwardClasses.Core.draw();
		} else {
			if (CanInit) {
				if (!SkipFrame){
					TalriNix.SDK.ForwardClasses.Core.loadLibs();
					// Library loading and initialization happen on separate frames.
					SkipFrame = true;
				}else{
					TalriNix.SDK.ForwardClasses.Core.initialize(Screen.width, Screen.height, locales, separateFiles, achievementsCount, rmsProtocol, xorKey);
				}
			}
		}
	}

	public void SetInitSDKParams(TalriNix.SDK.Components.CoreCmp Core) {
		locales			= Core.locales;
		separateFiles	= Core.separateFiles;
		achievementsCount = Core.achievementsCount;
		rmsProtocol		= Core.rmsProtocol;
		xorKey			= Core.xorKey;

		CanInit = true;
	}
}
