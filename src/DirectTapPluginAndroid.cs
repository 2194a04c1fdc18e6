using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// Description: plug-in for Android for Direct-Tap SDK
/// </summary>
public class DirectTapPluginAndroid : MonoBehaviour {

	// =========================================================================
	// CONSTANTS
	// =========================================================================
	#region CONSTANTS

	// Constants for "fullScreenOrientation".
	public const int FullScreenOrientationAuto = 1;
	public const int FullScreenOrientationPortrait = 2;
	public const int FullScreenOrientationLandscape = 3;

	// Constants for "iconOrientation".
	public const string IconOrientationHorizontal = "'horizontal'";
	public const string IconOrientationVertical = "'vertical'";

	// Constants for "iconPosition".
	public const string IconPositionTop = "'top'";
	public const string IconPositionBottom = "'bottom'";
	public const string IconPositionLeft = "'left'";
	public const string IconPositionRight = "'right'";
	public const string IconPositionTopLeft = "'top-left'";
	public const string IconPositionTopRight = "'top-right'";
	public const string IconPositionBottomLeft = "'bottom-left'";
	public const string IconPositionBottomRight = "'bottom-right'";

	// Constants for "bannerPosition"
	public const string BannerPositionTop = "'top'";
	public const string BannerPositionBottom = "'bottom'";

	// Cause of show not possible and dismiss.
	// For "DirectTapListenerOnShowNotPossible", "DirectTapListenerOnDismiss" callbacks of DirectTapPluginAndroid

	// _showNotPossible_: No application to be published from Direct-Tap management Web site.
	// To respond, publish the application from the Web site, or activate it.
	public const int ShowErrorNoApplication = 0;

	// _showNotPossible_: Illegal applicationCode
	public const int ShowErrorGUI = 1;

	// _showNotPossible_: All offers have been shown inside the application.
	public const int ShowNoticeAppliAllInstalled = 2;

	// _showNotPossible_: Application was not inited successfuly
	public const int ShowNoticeNotLoaded = 3;

	// _dismiss_: By [Back] key
	public const int DismissBackButton = 0;

	// _dismiss_: By [X] button
	public const int DismissCloseButton = 1;

	// _dismiss_: When touch [Finish] button
	public const int DismissFinishButton = 2;

	// _dismiss_: When touch the outside of [X] button or [Finish] button
	public const int DismissOutside = 3;

	// _dismiss_: When opening another Web page URL from the advertisement page
	public const int DismissOpenUrl = 4;

	// _dismiss_: When downloading the application
	public const int DismissDownload = 5;

	// _dismiss_: By calling from the outside as [end2]
	public const int DismissMethodCall = 6;


	/// Constants for banner's types
	private const int TypeBanner = 3;
	private const int TypeLargeBanner = 4;
	private const int TypeLandscapeBanner = 5;
	
	#endregion CONSTANTS

	// =========================================================================
	// MEMBERS
	// =========================================================================
	
	
	// ===========================
	// STATIC FIELD
	// ===========================
	private static AndroidJavaClass directTap = null;
	
	
	// ===========================
	// NORMAL FIELD
	// ===========================

	/// <summary>
	/// DirectTap will run with an applicationCode
	/// </summary>
	private string applicationCode = "YOUR_DIRECTTAP_APPLICATION_CODE";

	/// <summary>
	/// Test mode
	/// </summary>
	private bool testMode = false;

    /// <summary>
    /// FullScreenOrientation.
    /// 
    /// Constants of "FullScreenOrientation" are {@link FullScreenOrientationAuto}, 
    /// {@link FullScreenOrientationPortrait} and {@link FullScreenOrientationLandscape}.
    /// </summary>
    private int orientation = FullScreenOrientationLandscape;

    /// <summary>
    /// Specify the function {@link DirectTapListenerOnShowNotPossibleOnFinish(string)} to quit 
    /// Or not after finishing SDK
    /// </summary>
	public static Func<int,bool> isQuitOnShowNotPossible;


	// ===========================
	// PROPERTIES
	// ===========================
	private static AndroidJavaClass DirectTap
	{
		// Created lazily on first use, so loading the Java wrapper class only happens on a device;
		// every static call below goes through this property.
		get
		{
            if (directTap == null)
            {
               Debug.Log("DIRECTTAP_UNITY Loading DirectTap Unity wrapper");
               directTap = new AndroidJavaClass("com.directtap.UnityWrapper");
            }
			return directTap;
		}
	}
	
	// =========================================================================
	// EVENT
	// =========================================================================
	public static event Action onStartWaiting;
	public static event Action onShow;
	public static event Action<int> onShowNotPossible;
	public static event Action<int> onDismiss;

	// =========================================================================
	// PUBLIC FUNCTION
	// =========================================================================
	
	public void Start() {
        // Kept across scene loads so callbacks sent by name still find this object.
        DontDestroyOnLoad(this);
        if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
        {
            // Attaches the current thread to the JVM before the first Java call made through the
            // SDK start.
            AndroidJNI.AttachCurrentThread();
            Debug.Log("Start Direct-Tap SDK");
            // Only the orientation and test mode are set here; icon and banner settings left unset
            // stay out of the JSON sent to the SDK.
            new Starter(applicationCode)
                    .SetFullScreenOrientation(orientation)
                    .SetTestMode(this.testMode)
                    .Start();
        }
	}
	
	private void Awake() {
        if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
        {
            // The GameObject is renamed to the type name so the Java side can address callbacks to
            // it by name; renaming it later would break every callback.
            gameObject.name = GetType().ToString();
            // The handler name must be registered before Start runs the SDK, which is why this
            // sits in Awake rather than Start.
            SetCallbackHandler(gameObject.name);
            Debug.Log("DIRECTTAP_UNITY Wrapper sends message to " + gameObject.name);
            DontDestroyOnLoad(this);
        }
	}
	
	// =========================================================================
	// INNER FUNCTION
	// =========================================================================
	/// <summary>
	/// Sends the callback to the GameObject's name.
	/// </summary>
	/// <param name='handlerName'>
	/// Handler name.
	/// </param>
	private static void SetCallbackHandler(string handlerName) {
        DirectTap.CallStatic("setHandlerName", new object[] { handlerName });
    }
	
	/// <summary>
	/// [ Start ]
	/// 
	/// Start the SDK
	/// </summary>
	/// <param name='applicationCode'>
	/// Application code
	/// </param>
	/// <param name='config'>
	/// Config
	/// </param>
	/// <param name='testMode'>
	/// Test mode
	/// </param>
	private static void Start(string applicationCode, Config config, bool testMode) {
        // A null config is passed to Java as a null string rather than an empty JSON object.
        string configJSON = null;
        if (config != null) {
            configJSON = config.ConvertToJSON();
        }
        
        DirectTap.CallStatic("start", new object[] { applicationCode, configJSON, testMode });
	}
	
	/// <summary>
	/// [ ShowFullScreen ]
	/// 
	/// FullScreen (Interstitial)
	/// Show Fullscreen (Interstitial) advertisement of Direct-Tap.
	/// </summary>
	/// <param name='useListener'>
	/// Use listener.
	/// </param>
	/// <param name='noWait'>
	/// No wait.
	/// </param>
	private static void ShowFullScreen(bool useListener, bool noWait) {
        DirectTap.CallStatic("showFullScreen", new object[] { useListener, noWait });
	}
	
	/// <summary>
	/// ShowFinishScreen
	/// 
	/// FinishScreen (Exterstial)
	/// Show Finish screen (Exterstial) advertisement. 
	/// </summary>
	/// <param name='useListener'>
	/// Use listener.
	/// </param>
	/// <param name='noWait'>
	/// No wait.
	/// </param>
	private static void ShowFinishScreen(bool useListener, bool noWait) {
        DirectTap.CallStatic("showFinishScreen", new object[] { useListener, noWait });
	}
	
	/// <summary>
	/// DismissFullScreen
	/// 
	/// DismissFullScreen(Interstitial/Exterstial)
	/// Dismiss advertisment
	/// </summary>
	/// <param name='onFinish'>
	/// On finish. Specify only if call on Finish screen.
	/// </param>
	private static void DismissFullScreen(bool onFinish) {
        DirectTap.CallStatic("dismissFullScreen", new object[] { onFinish });
	}
	
	/// <summary>
	/// ShowIcon
	/// 
	/// Icon
	/// Display advertisement icon.
	/// </summary>
	/// <param name='config'>
	/// Config
	/// </param>
	private static void ShowIcon(Config config) {
        string configJSON = null;
        if (config != null) {
            configJSON = config.ConvertToJSON();
        }

        DirectTap.CallStatic("showIcon", new object[] { configJSON });
	}
	
	/// <summary>
	/// DismissIcon
	/// 
	/// Dismiss advertisment Icons.
	/// </summary>
	private static void DismissIcon() {
        DirectTap.CallStatic("dismissIcon");
	}
	
	/// <summary>
	/// MakeIconVisible
	/// 
	/// Hide or Show advertisement icons according to the received parameter value.
	/// </summary>
	/// <param name='visible'>
	/// Visible.
	/// </param>
	private static void MakeIconVisible(bool visible) {
        DirectTap.CallStatic("makeIconVisible", new object[] { visible });
	}
	
	/// <summary>
	/// ChangeIconPosition
	/// 
	/// Change display position of icons.
	/// </summary>
	/// <param name='iconPosition'>
	/// Constants are [IconPositionTop], [IconPositionBottom], 
	/// [IconPositionLeft], [IconPositionRight], 
	/// [IconPositionTopLeft], [IconPositionTopRight], 
	/// [IconPositionBottomLeft], [IconPositionBottomRight]
	/// </param>
	private static void ChangeIconPosition(string iconPosition) {
        DirectTap.CallStatic("changeIconPosition", new object[] { iconPosition });
	}
	
	/// <summary>
	/// RefreshIcon
	/// 
	/// Update advertisement content of Icon.
	/// </summary>
	private static void RefreshIcon() {
        DirectTap.CallStatic("refreshIcon");
	}
	
	/// <summary>
	/// ShowBanner
	/// 
	/// Show banner advertisement of each type set from the parameter of [DirectTap].
	/// </summary>
	/// <param name='typeBanner'>
	/// Constants for Banner types
	/// Banner: DirectTapPluginAndroid.TypeBanner
	/// LargeBanner: DirectTapPluginAndroid.TypeLargeBanner
	/// LandscapeBanner: DirectTapPluginAndroid.TypeLandscapeBanner 
	/// </param>
	/// <param name='config'>
	/// Config
	/// </param>
	private static void ShowBanner(int typeBanner, Config config) {
        string configJSON = null;
        if (config != null) {
            configJSON = config.ConvertToJSON();
        }

        DirectTap.CallStatic("showBanner", new object[] { typeBanner, configJSON });
	}
	
	/// <summary>
	/// DismissBanner
	/// 
	/// Dismiss advertisement banner
	/// </summary>
	/// <param name='typeBanner'>
	/// Constants for Banner types
	/// Banner: DirectTapPluginAndroid.TypeBanner
	/// LargeBanner: DirectTapPluginAndroid.TypeLargeBanner
	/// LandscapeBanner: DirectTapPluginAndroid.TypeLandscapeBanner 
	/// </param>
	private static void DismissBanner(int typeBanner) {
        DirectTap.CallStatic("dismissBanner", new object[] { typeBanner });
	}
	
	/// <summary>
	/// MakeBannerVisible
	/// 
	/// Hide or Show banner advertisement according to the received parameter value.
	/// </summary>
	/// <param name='typeBanner'>
	/// Constants for Banner types
	/// Banner: DirectTapPluginAndroid.TypeBanner
	/// LargeBanner: DirectTapPluginAndroid.TypeLargeBanner
	/// LandscapeBanner: DirectTapPluginAndroid.TypeLandscapeBanner 
	/// </param>
	/// <param name='visible'>
	/// Whether visible or not
	/// </param>
	private static void MakeBannerVisible(int typeBanner, bool visible) {
        DirectTap.CallStatic("makeBannerVisible", new object[] { typeBanner, visible });
	}
	
	/// <summary>
	/// ChangeBannerPosition
	/// 
	/// Change display position of advertisement banner
	/// </summary>
	/// <param name='typeBanner'>
	/// Constants for Banner types
	/// Banner: DirectTapPluginAndroid.TypeBanner
	/// LargeBanner: DirectTapPluginAndroid.TypeLargeBanner
	/// LandscapeBanner: DirectTapPluginAndroid.TypeLandscapeBanner 
	/// </param>
	/// <param name='bannerPosition'>
	/// The constants of Banner position. Constants are [top] and [bottom].
	/// </param>
	private static void ChangeBannerPosition(int typeBanner, string bannerPosition) {
        DirectTap.CallStatic("changeBannerPosition", new object[] { typeBanner, bannerPosition });
	}
	
	/// <summary>
	/// RefreshBanner
	/// 
	/// Update the advertisement content of banner
	/// </summary>
	/// <param name='typeBanner'>
	/// Constants for Banner types
	/// Banner: DirectTapPluginAndroid.TypeBanner
	/// LargeBanner: DirectTapPluginAndroid.TypeLargeBanner
	/// LandscapeBanner: DirectTapPluginAndroid.TypeLandscapeBanner 
	/// </param>
	private static void RefreshBanner(int typeBanner) {
        DirectTap.CallStatic("refreshBanner", new object[] { typeBanner });
	}
	
	
	// =========================================================================
	// CALLBACK
	// =========================================================================
	public void DirectTapListenerOnStartWaiting() {
        if (onStartWaiting != null)
            onStartWaiting();
	}
	
	public void DirectTapListenerOnShow() {
        if (onShow != null)
            onShow();
	}

    /// <summary>
    /// Unlike the plain variant, this one quits the application afterwards unless the hook says
    /// otherwise.
    /// </summary>
    public void DirectTapListenerOnShowNotPossibleOnFinish(String cause){

        Debug.Log("DIRECTTAP_UNITY Wrapper called onShowNotPossible in finish context : cause [" + cause + "]");
        if (onShowNotPossible != null)
        {
            try
            {
                // The cause arrives as a string; a value that does not parse as an integer is
                // reported as ShowErrorNoApplication instead.
                onShowNotPossible(Convert.ToInt32(cause));
            }
            catch (FormatException)
            {
                Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
                onShowNotPossible(ShowErrorNoApplication);
            }
        }

        // Quitting is the default, both when no hook is set and when the cause fails to parse.
        bool isQuit = true;
        if (isQuitOnShowNotPossible != null)
        {
            try
            {
                // If the cause does not parse, isQuit keeps its default of true and the
                // application still quits.
                isQuit = isQuitOnShowNotPossible(Convert.ToInt32(cause));
            }
            catch
            {
                Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
            }
        }

        if (isQuit)
        {
            Application.Quit();
        }
    }

	public void DirectTapListenerOnShowNotPossible(String cause){

        if (onShowNotPossible != null)
        {
            try
            {
                onShowNotPossible(Convert.ToInt32(cause));
            }
            catch (FormatException)
            {
                Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
                // Fallback cause used when the string from the SDK is not a valid integer.
                onShowNotPossible(ShowErrorNoApplication);
            }
        }
	}
	
	public void DirectTapListenerOnDismiss(String cause){

        if (onDismiss != null)
        {
            try
            {
                onDismiss(Convert.ToInt32(cause));
            }
            catch (FormatException)
            {
                Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
                // An unparseable dismiss cause is reported as a close-button dismiss.
                onDismiss(DismissCloseButton);
            }
        }
	}

	// =========================================================================
	// INNER CLASS
	// =========================================================================
	/// <summary>
	/// Starter
	/// 
	/// Set initial configuration and start the SDK.
	/// 
	/// Example: 
	/// new DirectTapPluginAndroid.Starter(applicationCode)
	/// 			.SetFullScreenOrientation(DirectTapPluginAndroid.FullScreenOrientationAuto)
	/// 			.SetTestMode(true)
	/// 			.Start();
	/// </summary>
	public class Starter {
		private string applicationCode;
		private bool testMode;
		
		/// <summary>
		/// One Config per starter; fields left at zero, null or false are omitted from the JSON.
		/// </summary>
		private Config configuration = new Config();
		
		public Starter(string applicationCode) {
			this.applicationCode = applicationCode;
		}
		
		/// <summary>
		/// SetFullScreenOrientation
		/// 
		/// Constants are [FullScreenOrientationAuto], 
		/// [FullScreenOrientationPortrait], [FullScreenOrientationLandscape]
		/// </summary>
		public Starter SetFullScreenOrientation(int fullScreenOrientation) {
			configuration.fullScreenOrientation = fullScreenOrientation;
			return this;
		}
		
		/// <summary>
		/// SetIconOrientation
		/// 
		/// Constants are [IconOrientationHorizontal], [IconOrientationVertical]
		/// </summary>
		public Starter SetIconOrientation(string iconOrientation) {
			configuration.iconOrientation = iconOrientation;
			return this;
		}
		
		/// <summary>
		/// SetIconPosition
		/// 
		/// Constants are [IconPositionTop], [IconPositionBottom], 
		/// [IconPositionLeft], [IconPositionRight], 
		/// [IconPositionTopLeft], [IconPositionTopRight], 
		/// [IconPositionBottomLeft], [IconPositionBottomRight]
		/// </summary>
		public Starter SetIconPosition(string iconPosition) {
			configuration.iconPosition = iconPosition;
			return this;
		}
		
		/// <summary>
		/// SetIconSize
		/// </summary>
		public Starter SetIconSize(int iconSize) {
			configuration.iconSize = iconSize;
			return this;
		}
		
		/// <summary>
		/// SetIconNumber
		/// </summary>
		public Starter SetIconNumber(int iconNumber) {
			configuration.iconNumber = iconNumber;
			return this;
		}
		
		/// <summary>
		/// SetTestMode
		/// </summary>
		public Starter SetTestMode(bool testMode) {
			this.testMode = testMode;
			return this;
		}
		
		/// <summary>
		/// Start
		/// </summary>
		public void Start() {
			DirectTapPluginAndroid.Start(applicationCode, configuration, testMode);
		}
	}
	
	/// <summary>
	/// FullScreen 
	/// (Interstitial)
	/// 
	/// Controll the advertisement of fullscreen.
	/// </summary>
	public class FullScreen {
		
		private bool useListener;
		private bool noWait;
		
		public FullScreen() {
			
		}
		
		/// <summary>
		/// SetUseListener
		/// </summary>
		public FullScreen SetUseListener(bool useListener) {
			this.useListener = useListener;
			return this;
		}
		
		/// <summary>
		/// SetNoWait
		/// </summary>
		public FullScreen SetNoWait(bool noWait) {
			this.noWait = noWait;
			return this;
		}
		
		/// <summary>
		/// Show
		/// </summary>
		public void Show() {
			DirectTapPluginAndroid.ShowFullScreen(useListener, noWait);
		}
		
		/// <summary>
		/// Dismiss
		/// </summary>
		public static void Dismiss() {
			// false marks a fullscreen dismiss; FinishScreen passes true for the finish-screen
			// context.
			DirectTapPluginAndroid.DismissFullScreen(false);
		}
		
	}
	
	/// <summary>
	/// FinishScreen 
	/// (Exterstial)
	/// 
	/// Controll the advertisement of finish screen.
	/// </summary>
	public class FinishScreen {
		
		private bool useListener;
		private bool noWait;
		
		public FinishScreen() {
			
		}
		
		/// <summary>
		/// SetUseListener
		/// </summary>
		public FinishScreen SetUseListener(bool useListener) {
			this.useListener = useListener;
			return this;
		}
		
		/// <summary>
		/// SetNoWait
		/// </summary>
		public FinishScreen SetNoWait(bool noWait) {
			this.noWait = noWait;
			return this;
		}
		
		/// <summary>
		/// Show
		/// </summary>
		public void Show() {
			DirectTapPluginAndroid.ShowFinishScreen(useListener, noWait);
		}
		
		/// <summary>
		/// Dismiss
		/// </summary>
		public static void Dismiss() {
			DirectTapPluginAndroid.DismissFullScreen(true);
		}
		
	}
	
	/// <summary>
	/// Icon
	/// 
	/// Controll the advertisement of Icon
	/// </summary>
	public class Icon {
		
		private Config configuration = new Config();
		
		public Icon() {
			
		}
		
		/// <summary>
		/// SetIconOrientation
        /// 
        /// Constants are [IconOrientationHorizontal], [IconOrientationVertical]
		/// </summary>
		public Icon SetIconOrientation(string iconOrientation) {
			configuration.iconOrientation = iconOrientation;
			return this;
		}
		
		/// <summary>
		/// SetIconPosition
		/// 
		/// Constants are [IconPositionTop], [IconPositionBottom], 
		/// [IconPositionLeft], [IconPositionRight], 
		/// [IconPositionTopLeft], [IconPositionTopRight], 
		/// [IconPositionBottomLeft], [IconPositionBottomRight]
		/// </summary>
		public Icon SetIconPosition(string iconPosition) {
			configuration.iconPosition = iconPosition;
			return this;
		}
		
		/// <summary>
		/// SetIconSize
		/// </summary>
		public Icon SetIconSize(int iconSize) {
			configuration.iconSize = iconSize;
			return this;
		}
		
		/// <summary>
		/// SetIconNumber
		/// </summary>
		public Icon SetIconNumber(int iconNumber) {
			configuration.iconNumber = iconNumber;
			return this;
		}
		
		/// <summary>
		/// SetRefreshTimeInterval
		/// </summary>
		public Icon SetRefreshTimeInterval(long refreshTimeInterval) {
			configuration.refreshTimeInterval = refreshTimeInterval;
			return this;
		}
		
		/// <summary>
		/// Show
		/// </summary>
		public void Show() {
			DirectTapPluginAndroid.ShowIcon(configuration);
		}
		
		/// <summary>
		/// Dismiss
		/// </summary>
		public static void Dismiss() {
			DirectTapPluginAndroid.DismissIcon();
		}

		/// <summary>
		/// MakeVisible
		/// </summary>
		public static void MakeVisible(bool visible) {
			DirectTapPluginAndroid.MakeIconVisible(visible);
		}
		
		/// <summary>
		/// ChangePosition
		/// </summary>
		public static void ChangePosition(string iconPosition) {
			DirectTapPluginAndroid.ChangeIconPosition(iconPosition);
		}
		
		/// <summary>
		/// Refresh
		/// </summary>
		public static void Refresh() {
			DirectTapPluginAndroid.RefreshIcon();
		}
	}
	
	/// <summary>
	/// Banner Base
	/// 
	/// Controll the advertisement of Banner.
	/// </summary>
	public abstract class BannerBase {
		
		private Config configuration = new Config();
		
		/// <summary>
		/// The constructor always overwrites this default; subclasses pass their own banner type.
		/// </summary>
		private int typeBanner = TypeBanner;
		
		public BannerBase(int typeBanner) {
			this.typeBanner = typeBanner;
		}
		
		/// <summary>
		/// SetBannerFitScreenWidth
		/// </summary>
		public BannerBase SetBannerFitScreenWidth(bool bannerFitScreenWidth) {
			configuration.bannerFitScreenWidth = bannerFitScreenWidth;
			return this;
		}
		
		/// <summary>
		/// SetBannerPosition
		/// 
		/// Constants are [BannerPositionTop], [BannerPositionBottom]
		/// </summary>
		public BannerBase SetBannerPosition(string bannerPosition) {
			configuration.bannerPosition = bannerPosition;
			return this;
		}
		
		/// <summary>
		/// SetRefreshTimeInterval
		/// </summary>
		public BannerBase SetRefreshTimeInterval(long refreshTimeInterval) {
			configuration.refreshTimeInterval = refreshTimeInterval;
			return this;
		}
		
		/// <summary>
		/// Show
		/// </summary>
		public void Show() {
			DirectTapPluginAndroid.ShowBanner(typeBanner, configuration);
		}
		
	}
	
	/// <summary>
	/// Banner
	/// </summary>
	public class Banner : BannerBase {
		
		public Banner() : base(DirectTapPluginAndroid.TypeBanner) {
			
		}

		/// <summary>
		/// Dismiss
		/// </summary>
		public static void Dismiss() {
			DirectTapPluginAndroid.DismissBanner(DirectTapPluginAndroid.TypeBanner);
		}
		
		/// <summary>
		/// MakeVisible
		/// </summary>
		public static void MakeVisible(bool visible) {
			DirectTapPluginAndroid.MakeBannerVisible(DirectTapPluginAndroid.TypeBanner, visible);
		}
		
		/// <summary>
		/// ChangePosition
		/// </summary>
		public static void ChangePosition(string bannerPosition) {
			DirectTapPluginAndroid.ChangeBannerPosition(DirectTapPluginAndroid.TypeBanner, bannerPosition);
		}
		
		/// <summary>
		/// Refresh
		/// </summary>
		public static void Refresh() {
			DirectTapPluginAndroid.RefreshBanner(DirectTapPluginAndroid.TypeBanner);
		}
	}
	
	/// <summary>
	/// Large Banner
	/// </summary>
	public class LargeBanner : BannerBase {
		
		public LargeBanner() : base(DirectTapPluginAndroid.TypeLargeBanner) {
			
		}

		/// <summary>
		/// Dismiss
		/// </summary>
		public static void Dismiss() {
			DirectTapPluginAndroid.DismissBanner(DirectTapPluginAndroid.TypeLargeBanner);
		}
		
		/// <summary>
		/// MakeVisible
		/// </summary>
		public static void MakeVisible(bool visible) {
			DirectTapPluginAndroid.MakeBannerVisible(DirectTapPluginAndroid.TypeLargeBanner, visible);
		}
		
		/// <summary>
		/// ChangePosition
		/// </summary>
		public static void ChangePosition(string bannerPosition) {
			DirectTapPluginAndroid.ChangeBannerPosition(DirectTapPluginAndroid.TypeLargeBanner, bannerPosition);
		}
		
		/// <summary>
		/// Refresh
		/// </summary>
		public static void Refresh() {
			DirectTapPluginAndroid.RefreshBanner(DirectTapPluginAndroid.TypeLargeBanner);
		}
	}
	
	/// <summary>
	/// Landscape Banner
	/// </summary>
	public class LandscapeBanner : BannerBase {
		
		public LandscapeBanner() : base(DirectTapPluginAndroid.TypeLandscapeBanner) {
			
		}

		/// <summary>
		/// Dismiss
		/// </summary>
		public static void Dismiss() {
			DirectTapPluginAndroid.DismissBanner(DirectTapPluginAndroid.TypeLandscapeBanner);
		}
		
		/// <summary>
		/// MakeVisible
		/// </summary>
		public static void MakeVisible(bool visible) {
			DirectTapPluginAndroid.MakeBannerVisible(DirectTapPluginAndroid.TypeLandscapeBanner, visible);
		}
		
		/// <summary>
		/// ChangePosition
		/// </summary>
		public static void ChangePosition(string bannerPosition) {
			DirectTapPluginAndroid.ChangeBannerPosition(DirectTapPluginAndroid.TypeLandscapeBanner, bannerPosition);
		}
		
		/// <summary>
		/// Refresh
		/// </summary>
		public static void Refresh() {
			DirectTapPluginAndroid.RefreshBanner(DirectTapPluginAndroid.TypeLandscapeBanner);
		}
	}

    /// <summary>
    /// Configuration
    /// 
    /// Configuration of the SDK start.
    /// 
    /// {'fullscreenOrientation':1, 
    ///  'iconOrientation':'horizontal', 
    ///  'iconPosition':'top', 
    ///  'iconNumber':5, 
    ///  'iconSize':44, 
    ///  'bannerPosition':'bottom', 
    ///  'bannerFitScreenWidth':'true', 
    ///  'refreshTimeInterval':60000}
    /// </summary>
    protected class Config
    {
        protected const string JsonKeyFullScreenOrientation = "'fullscreenOrientation'";
        protected const string JsonKeyIconOrientation = "'iconOrientation'";
        protected const string JsonKeyIconPosition = "'iconPosition'";
        protected const string JsonKeyIconSize = "'iconSize'";
        protected const string JsonKeyIconNumber = "'iconNumber'";
        protected const string JsonKeyBannerPosition = "'bannerPosition'";
        protected const string JsonKeyBannerFitScreenWidth = "'bannerFitScreenWidth'";
        protected const string JsonKeyRefreshTimeInterval = "'refreshTimeInterval'";

        public int fullScreenOrientation;
        public string iconOrientation;
        public string iconPosition;
        public int iconNumber;
        public int iconSize;
        public string bannerPosition;
        public bool bannerFitScreenWidth;
        public long refreshTimeInterval;

        /// <summary>
        /// Builds a single-quoted JSON-like string, for example {'fullscreenOrientation':3,
        /// 'iconSize':44}; values already carry their own quotes from the constants.
        /// </summary>
        public string ConvertToJSON()
        {
            string config = string.Empty;

            // When nothing is set, an empty string is returned instead of "{}".
            if (fullScreenOrientation == 0 && iconOrientation == null && iconPosition == null && iconNumber == 0 && iconSize == 0 && bannerPosition == null && bannerFitScreenWidth == false && refreshTimeInterval == 0)
            {
                return config;
            }

            config = config + "{";
            // Orientations outside 1 to 3 are silently dropped, including 0.
            if (fullScreenOrientation == FullScreenOrientationAuto || fullScreenOrientation == FullScreenOrientationPortrait || fullScreenOrientation == FullScreenOrientationLandscape)
            {
                config = config + JsonKeyFullScreenOrientation + ":" + fullScreenOrientation;
            }
            if (iconOrientation != null)
            {
                // The orientation and position strings are compared with their quotes included, so
                // only the class constants match.
                if (iconOrientation.Equals(IconOrientationHorizontal) || iconOrientation.Equals(IconOrientationVertical))
                {
                    // A length above 1 means something follows the opening brace, so a separator
                    // is needed.
                    config = config + (config.Length > 1 ? ", " : string.Empty) + JsonKeyIconOrientation + ":" + iconOrientation;
                }
            }
            if (iconPosition != null)
            {
                string[] iconPositions = 
                {
                    IconPositionTop, IconPositionBottom, 
                    IconPositionLeft, IconPositionRight, 
                    IconPositionTopLeft, IconPositionTopRight, 
                    IconPositionBottomLeft, IconPositionBottomRight
                };

                if (iconPositions.Contains(iconPosition))
                {
                    config = config + (config.Length > 1 ? ", " : string.Empty) + JsonKeyIconPosition + ":" + iconPosition;
                }
            }
            if (iconNumber != 0)
            {
                config = config + (config.Length > 1 ? ", " : string.Empty) + JsonKeyIconNumber + ":" + iconNumber;
            }
            if (iconSize != 0)
            {
                config = config + (config.Length > 1 ? ", " : string.Empty) + JsonKeyIconSize + ":" + iconSize;
            }
            if (bannerPosition != null)
            {
                // Unlike icon position, the banner position is written without checking it against
                // the constants.
                config = config + (config.Length > 1 ? ", " : string.Empty) + JsonKeyBannerPosition + ":" + bannerPosition;
            }
            if (bannerFitScreenWidth == true)
            {
                // The value is written as the quoted string 'true', not a JSON boolean.
                config = config + (config.Length > 1 ? ", " : string.Empty) + JsonKeyBannerFitScreenWidth + ":" + "'true'";
            }
            if (refreshTimeInterval != 0L)
            {
                config = config + (config.Length > 1 ? ", " : string.Empty) + JsonKeyRefreshTimeInterval + ":" + refreshTimeInterval;
            }
            config = config + "}";

            return config;
        }
    }
}
