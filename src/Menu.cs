/*
 * Menu is the one persistent controller for every screen outside the race: the main menu, track
 * select, garage shop, pause and result windows, the store, fuel, ads and gamepad navigation.
 * Awake keeps a single instance alive across scene loads, and Start reads the settings properties
 * and PlayerPrefs into static flags. Each frame Update handles Escape, applies the flags that
 * purchase callbacks raise (NeedUpdate, the Synapsy queue), and raycasts taps or clicks into
 * PreClick, which starts ClickButton, one large switch on the pressed object's name. Gamepad input
 * arrives from JoysticController through PressJButton, which walks rows of buttons (jblvl0 to
 * jblvl3) that each screen rebuilds from all_jb after ClearJLvls. Progress lives in PlayerPrefs:
 * Coins, the pending DonateCoinsPref, global_fuel, the LevelN scores and the CarN part levels.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Text;
using System.Security.Cryptography;
using Amazon.GameCircle;
using Assets.Scripts.Threads;
using Assets.Scripts.JoystickScripts;

public class Menu : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake; any later copy destroys itself, so JCar.Awake and the static
	/// purchase callbacks always reach the instance that survives scene loads.
	/// </summary>
	public static Menu instance = null;
	public string game_version;
	#region Collections
	public const float ButtDelayConst = 0.4f;
	/// <summary>
	/// Enabled only while a pad is detected, so the stick and button polling that feeds
	/// PressJButton stops as soon as the pad is unplugged.
	/// </summary>
	private JoysticController ScriptJoysticController;
	private bool isFirstTimeShowedJbControls;
	/// <summary>
	/// UpdateDonateButtons reads indices 0 to 6 of this array whenever the Gamesure SDK is
	/// available or the build is not iOS, so it needs at least seven entries.
	/// </summary>
	public GameObject[] don_buttons;
	public GameObject[] don_ios_buttons;
	/// <summary>
	/// PreConfirm checks whether any of these five store buttons is shown to decide whether an
	/// unaffordable purchase should open the pre-donate prompt.
	/// </summary>
	public GameObject don_ok_0_android;
	public GameObject don_ok_1_android;
	public GameObject don_ok_2_android;
	public GameObject don_ok_3_android;
	public GameObject don_ok_all_android;
	public static bool is_iOS = false;
	/// <summary>
	/// The collider under the press. A release over a different collider is not a click, and a
	/// touch drag of more than 25 pixels clears it.
	/// </summary>
	private Collider last_collider;
	/// <summary>
	/// Vector2.zero means no touch tap is in progress, so a Moved phase without a prior Began does
	/// nothing.
	/// </summary>
	private Vector2 began_tap_pos;//palec
	/// <summary>
	/// ToNextMenu hides this window before showing the next one, and the gamepad code compares its
	/// name with "select_track" to decide on scrolling and cursor redraw.
	/// </summary>
	public GameObject last_window; // Active Menu Window
	/// <summary>
	/// The credit cap on non-iOS builds, taken from MaxCoins by UpgrateCoins and shown after the "
	/// / " in your_credits.
	/// </summary>
	public static int max_coins; // Maximum amount of coins for all levels
	public static bool isTouch = true;
	/// <summary>
	/// 4096 is bit 12 set alone, so by default the touch and mouse raycasts in Update hit only
	/// objects on layer 12.
	/// </summary>
	public LayerMask raycastLayers = 4096; // Raycast physics layer
	public static bool LevelBack = true;//need to redraw donate buttons
	public static bool CoinsOnly = false;//need only to updpate coins count
	public static bool isOfferwall = false;//if pressed offerwall button
	/// <summary>
	/// Set from the isCHEAT property equal to "1"; ShowAd then ignores the time limit between
	/// interstitials.
	/// </summary>
	public static bool isCheat = false;
	public static bool isSound = true;
	/// <summary>
	/// Start loads it from the "isMusic" key, where 0 means on, so a fresh install starts with
	/// music on.
	/// </summary>
	public static bool isMusic = false;
	public static bool isAdv = true;
	public static bool isFreeRide = false;
	/// <summary>
	/// When set, DayGarage arranges for the next garage load to open the track select screen
	/// instead of the shop.
	/// </summary>
	public static bool isOpenNewTrack = false;
	public static bool isThisTutorial = false;
	/// <summary>
	/// Update overwrites this with the SDK's TouchLocked at the end of every frame, so a value set
	/// elsewhere only affects the next Update's touch handling before it is replaced.
	/// </summary>
	public static bool isBlockMenuTouch = false;
	/// <summary>
	/// Indexes prefab_cars, car_names, mnozh_shop, cars_price and the icon arrays, and is part of
	/// every "CarN." PlayerPrefs key.
	/// </summary>
	public static int current_car_id = 0;
	/// <summary>
	/// Both the scene index passed to Application.LoadLevel and the N of the "LevelN" score keys;
	/// the track buttons use 3 to 7.
	/// </summary>
	public static int current_level_id = 3;
	public static bool isAlreadyLoaded = false;
	public static bool ifShowOptions = false;
	public static bool ifShowInfo = false;
	/// <summary>
	/// Coins granted per product index on iOS and for each WildTangent payment id; Addcoins and
	/// WildTangentDonate index it directly.
	/// </summary>
	public static int[] ios_donate_table = new int[] { 0, 5000, 13000, 50000, 200000, 0 };
	/// <summary>
	/// Coins per product index for the non-iOS store. Product 3 on non-iOS goes to BuyAll instead
	/// of coins, and DoTranslateDonate shifts its index so that its third entry reads index 5.
	/// </summary>
	public static int[] donate_table = new int[] { 2000, 5000, 12000, 0, 0, 120000 };
	/// <summary>
	/// Target count for each "ach_N" counter. Every loop over it starts at 1, so index 0 is only a
	/// placeholder that keeps ids and indices equal.
	/// </summary>
	public static int[] achievements_max_points = new int[] { 0, 300, 3, 20000, 130, 10 };
	/// <summary>
	/// Achievement ids in the same order as achievements_max_points; UploadAmazonAchievement sends
	/// progress for index i under AmazonAchievementsId[i].
	/// </summary>
	public static string[] AmazonAchievementsId = new string[] { string.Empty, "zombies", "birds", "distance", "speed", "flips" };
	public static string OGURY = string.Empty;
	public static bool PermBanners = false;
	public static bool IsSynapsy = false;
	public static bool FirstAdImpression = false;
	public static bool noad = false;
	/// <summary>
	/// Indexed by the product number in BuyChallBack's analytics event, so product numbers above 4
	/// would fall outside it.
	/// </summary>
	public static string[] SYNAPSY_PRICE = new string[] { string.Empty, "$1.99", "$4.99", "$14.99", "$29.99" };
	/// <summary>
	/// Raised by the Lanlazo grant callback and consumed by OnLoadGarage, which shows the splash
	/// once on the next garage load.
	/// </summary>
	public static bool needLanlazoSplash = false;
	public static int bannerType = 0;
	public static int bannerCount = 0;
	/// <summary>
	/// While true, ShowPauseMenu and OnApplicationPause return at once.
	/// </summary>
	public static bool DayG = false;
	/// <summary>
	/// The first ad after launch is served through WPresage; every later one goes through the timed
	/// alternation in ShowAd.
	/// </summary>
	private static bool oguryShown = false;
	/// <summary>
	/// Flips on each timed ad, so ShowAd alternates between the two interstitial networks.
	/// </summary>
	private static bool BannerSwitcher = false;
	/// <summary>
	/// Set by DayGarage after a race and cleared by ShowAd, so at most one ad is considered per
	/// return to the garage.
	/// </summary>
	private static bool afterRide = false;
	public static int MatProd = -1;
	private RaycastHit hit;
	/// <summary>
	/// 0 while the main menu is on top and 1 on any deeper window; PressButton uses it to decide
	/// whether Escape opens the exit prompt or goes back.
	/// </summary>
	private int menu_level = 0;
	/// <summary>
	/// When set, OnLoadGarage opens track select instead of the garage shop, then clears it.
	/// </summary>
	private bool isLoadSelectLevel = false;
	public GameObject achievements;
	public Transform achievements_left_center;
	public TextMesh[] achievements_text;
	public TextMesh[] stats_text;
	public TextMesh stats_rank;
	/// <summary>
	/// Kill-count thresholds checked from index 0 upward; GetRank returns RANK_(5-i) for the first
	/// one reached, so the list must run from the highest threshold down to the lowest.
	/// </summary>
	public int[] stats_rank_points;
	public Renderer[] achievements_mat;
	/// <summary>
	/// Filled by UpdateAchievements: true where the saved counter has reached its target.
	/// </summary>
	public bool[] achievements_status;
	/// <summary>
	/// Grey for achievements not yet reached; ach_complete tints reached ones red.
	/// </summary>
	private Color ach_normal = new Color32(133, 133, 133, 255);
	private Color ach_complete = new Color32(133, 60, 60, 255);
	public TextMesh rating_title;
	public GameObject rating_left;
	public GameObject rating_right;
	public int rating_current = 0;
	/// <summary>
	/// UpdateRating hides the right arrow when rating_current reaches this index.
	/// </summary>
	public int rating_max = 3;
	public TextMesh rating_positon;
	public TextMesh rating_nickname;
	public TextMesh rating_scores;
	public GameObject complete;
	public GameObject pause;
	public GameObject upgrades;
	public GameObject[] skin_arrows = new GameObject[2];
	public GameObject gameplay_butons;
	public GameObject main_menu;
	public GameObject main_menu_bg;
	public GameObject main_menu_loading;
	public GameObject credits_window;
	public GameObject rating_window;
	public GameObject reset_window;
	public GameObject exit_window;
	public GameObject tutorial_bg;
	public GameObject tutorial_garage;//tuturial window (active on game start)
	public Renderer tutorial_garage_item;//first selected object
	private Vector3 tutorial_garage_item_pos;
	public GameObject confirm_window;//buy part shop window
	public GameObject final_window;
	public GameObject share_window;
	private int skin_cost = 1200;//skin cost
	public GameObject donate_window;//donate window
	public GameObject donate_lines_android;//android donate lines
	public GameObject donate_lines_iOS;//iOS donate lines
	public GameObject pre_donate_window;//pre donate window
	public Renderer donate_button;//donate window button
	public GameObject select_car_skin;//Skin side select window
	public GameObject select_track;//track select window
	public GameObject unblock_level;//unblock level Warning window
	public GameObject buy_car_button;//for lock buy
	public GameObject buy_skin_button;//for lock colors
	public GameObject up_go;//fight button
	public GameObject up_paint_butt;//paitn button
	public TextMesh level_complete_group;
	public TextMesh complete_points;//complete points text
	public GameObject finish_zombies;
	public Transform complete_group_top;
	public Transform complete_group_bottom;
	public Transform pause_group_top;
	public Transform pause_group_bottom;
	public GameObject left_arrow;//garage arrows
	public GameObject right_arrow;//garage arrows
	//************** shop **************
	public TextMesh distance, kills, total; // Text under "Continue" button in pause menu, expense, earn, balance
	public GameObject button_to_garage;//false in pause
	public TextMesh your_credits;//your credits text
	public int[] engine_upgrade;//upgrades cost
	public int[] wheels_upgrade;//upgrades cost
	public int[] fuel_upgrade;//upgrades cost
	public int[] saw_upgrade;//upgrades cost
	public int[] nitro_upgrade;//upgrades cost
	public int[] gun_upgrade;//upgrades cost
	public float[] mnozh_shop;//object cost mnozhity
	public TextMesh buy_engine;//engine cost text
	public TextMesh buy_wheels;//wheels cost text
	public TextMesh buy_fuel;//fuel cost text
	public TextMesh buy_saw;//saw cost text
	public TextMesh buy_nitro;//nitro cost text
	public TextMesh buy_gun;//gun cost text
	//************** shop confirm **************
	public TextMesh up_car_name;//upgrade choosed car name
	public TextMesh up_car_cost;//cost text for the current car
	public Renderer mat_icon_nitro;//if not harvester link to harv_icon_nitro_texture
	public Renderer mat_icon_wheels;//if not harvester link to harv_icon_wheels_texture
	public Renderer mat_icon_gun;//if not harvester link to harv_icon_gun_texture
	public Renderer mat_icon_otval;//otval icon mat
	public Renderer renderer_nitro_button;//renderer for lightning
	public Renderer renderer_accel_button;//renderer for lightning
	public Renderer renderer_fire_button;//renderer for lightning
	public Renderer renderer_fuel_gauge;//renderer for lightning
	public Color renderer_color_white;
	public Color renderer_color_red;
	public Color renderer_color_grey;
	public Texture[] icons_nitro;//nitro icons
	public Texture[] icons_wheels;//wheels icons
	public Texture[] icons_gun;//gun icons
	public Texture[] icons_otval;//otval icons
	public Color color_normal;//unselected color
	public Color selected_color_light;//selected color
	private Color color_last;//pre selected color
	private Renderer last_gui;//renderer connected to highlighted button
	public TextMesh shop_item_title;//buy shop window confirm title
	public TextMesh shop_item_cost;//buy shop window confirm text
	private string shop_last_item_title;//store last selected item
	public TextMesh[] select_tracks_money;//tracks money text
	public TextMesh select_mode;//mode text
	public TextMesh select_grand_total;//grand total text
	public GameObject[] select_tracks_locks;//select tracks locks
	public Texture[] select_tracks_stars;//lvl_stars textures, array:[0]:grey star, [1]:blue star, [2]:silver star, [3]:golden star
	public Renderer[] select_tracks_stars_go;//lvl_stars renderer
	public Renderer complete_stars;//stars on complete screen
	public Renderer complete_stars_tutorial;// stars on complete screen if tutorial
	/// <summary>
	/// Star thresholds by level id (rows 2 to 7 are filled by AddStarsPoints); SetStars compares
	/// with columns 1 and 2, and UnblockNextLevel writes column 1 as the unlocked level's score.
	/// </summary>
	public int[,] tracks_points = new int[8,3];//array for stars range
	public int[] cars_price; // Array of costs of each car
	public Renderer[] bar_nitro;
	public Renderer[] bar_fuel;
	public Renderer[] bar_gun;
	public Renderer[] bar_engine;
	public Renderer[] bar_wheels;
	public Renderer bar_saw;
	public Material bar_a; // Active material for upgrade bars
	public Material bar_na; // Inactive material for upgrade bars
	public string[] car_names; // Car Names
	public GameObject[] prefab_cars; // Cars
	public GameObject projector; //projector for selecting cars
	public GameObject prefab_garage;
	public int[] gun_ammos; // Ammo for each car
	public GameObject prefab_blood; //Blood particle system unused
	public GameObject[] prefab_hints = new GameObject[3];//All hint prefabs
	public GameObject prefab_hints_tutorial;//Tutorial hint
	public GameObject prefabs_zombie_parts1; // skin, head explode
	public GameObject prefabs_zombie_parts2; // arm1, chest
	public GameObject prefabs_zombie_parts3; // arm2, pelvis, legs
	public GameObject prefabs_expl; // Expl for SAW
	public GameObject prefabs_box; // Box at the end of race to open
	public Transform dist_car; // Distance car text
	public Transform dist_progress; // Distance text right-downer in game
	public Transform arrow_1;
	public Transform arrow_2;
	public TextMesh speed_text;
	public Collider butt_accel; // Accelerator button
	public Collider butt_fire; // Fire button
	public Collider butt_pause; // Pause button
	public Collider butt_nitro; // Nitro button
	public Renderer lamp; // Gamepad mode indicator
	public static GameObject instance_car; // Player instance of car
	public static GameObject instance_track; // Player instance of track
	public static GameObject instance_garage; // Player instance of garage
	public GameObject instance_projector; // Player instance of projector
	/// <summary>
	/// "menu" or "game"; PressJButton only acts on fire, pedal, nitro, steering and start while it
	/// is "game".
	/// </summary>
	public static string cur_state = "menu"; // current state
	/// <summary>
	/// While true, Escape is ignored and DrawTimer keeps counting down on the loading screen.
	/// </summary>
	public static bool blockEscape = false;
	public GameObject fire_armor_image; //GUI image for armored cars
	public TextMesh gui_ammo;
	public GameObject info_group;
	public GameObject options_group;
	public GameObject disable_sound;//crossed picture opt
	public GameObject disable_music;//crossed picture opt
	public TextMesh p_text_sound;//text opt
	public TextMesh p_text_music;//text opt
	/// <summary>
	/// True while FadeAudio runs; PauseGame then leaves race music playing and PauseContinue does
	/// not start a second fade.
	/// </summary>
	public bool isFade = false;//for audio
	/// <summary>
	/// UpdateRating clamps it to 1 through 90.
	/// </summary>
	public static int rating_scroll = 1;
	public GameObject birds_prefab;
	public GameObject sounds;
	public TextMesh tr_final_text;//garage final text
	public TextMesh tr_unblock_level; // Text on top of unlock_level.prefab
	//warning
	public TextMesh tr_pre_donate;//pre donate warning
	//tutorial
	public TextMesh tr_tutorial_garage;
	public TextMesh tr_tutorial_garage_2;
	public GameObject button_restart;//exit button in garage
	public Transform bottom_buttons_standart;//garage standart shop buttons
	public GameObject fuel_panel;
	public Transform fuel_bar_line;
	public TextMesh fuel_timer;
	private float fuel_timer_last_update = 0.0f;
	/// <summary>
	/// StartTimer sets it to 0 when a full tank starts to drain, StopTimer sets it to
	/// fuel_resfresh_every_sec once the tank is full again.
	/// </summary>
	private int fuel_timer_final = 0; // in seconds
	/// <summary>
	/// global_fuel counts hundredths of a litre, so 50 per minute refills half a litre a minute;
	/// ten minutes away gives 500, or 5 litres.
	/// </summary>
	private int fuel_add_per_min = 50;
	public GameObject fuel_buy_window;
	public GameObject fuel_buy_block_bottom;
	public TextMesh fuel_global_label;
	public TextMesh fuel_car_label;
	/// <summary>
	/// Litres offered by each fuel purchase option; DoTranslateFuel prices them with
	/// FuelCostPerLiter.
	/// </summary>
	public int[] fuel_buy_table = new int[3];
	public GameObject fuel_low_window;
	public TextMesh fuel_low_text; //"in order to hit form on distance" text
	public TextMesh fuel_low_fuel_count; //"to fill full tank, u need to buy %d more liters" text
	public TextMesh fuel_low_price; //price text
	/// <summary>
	/// Whole litres missing for a race, set by "up_go" on iOS and bought by "fuel_low_buy".
	/// </summary>
	private int need_fuel = 0; //value for fuel_low calc
	public GameObject harv_hint_module; // Texture above "info" button
	/// <summary>
	/// Refreshed from MaxFuelForCurrentLevel by CheckFuelForRefresh and DrawFuelBar; IncreaseFuel
	/// and DecreaseGlobalFuel clamp to it.
	/// </summary>
	[HideInInspector] public int fuel_max; // LEVEL DEPENDED VALUE
	private int fuel_resfresh_every_sec = 60; // ALWAYS CONSTANT
	public static bool NeedUpdate = false;
	//map select for unlock
	private bool isLockScreen = false;
	private float fackTime = 5.0f; // fake ad time
	public GameObject SDKServerADObj;
	public GameObject go_to_next;
	public GameObject bg_to_next;
	public TextMesh timer_loading;
	public TextMesh timer_loading1;
	/// <summary>
	/// Seconds accumulated by DrawTimer while blockEscape is true, reset to 0 otherwise.
	/// </summary>
	float dt;
	//if load game
	public TextMesh menu_loading;//"loading level" text
	//new car info
	public GameObject lock_button;//lock button (temp)
	public GameObject window_lock_car;//lock window
	public GameObject ok_lock_car;//lock window ok button
	public TextMesh title_lock_car;//text lock
	public GameObject DonateButton; // Donate button
	public GameObject RssButton; // RSS button
	public GameObject FbButton; // FB button
	public GameObject TwButton; // TWITTER button
	public GameObject VKButton; // VK button
	public GameObject butt_share; // Share button
	public GameObject AmazonSdk; // Amazon SDK object
	public GameObject main_start;
	public bool LoadAmazonAch = false;
	public bool LoadAmazonRait = false;
	public GameObject LoadingAmazon;
	public bool AMAZONPRDCTS = false;
	public string LoadingText;
	public TextMesh LoadingAmazonTextMesh;
	public int delay = 0;
	public GameObject main_rating;
	public GameObject SuperSonic;
	/// <summary>
	/// Cycles 0, 1, 2 in offer mode 2: values 0 and 1 open TrialPay, 2 opens the offer wall, then
	/// it wraps to 0.
	/// </summary>
	int SwithOfferFlag = 0;
	public bool IsSuperSonic = false;
	public bool TrialPay = false;
	private bool didInit;
	/// <summary>
	/// "ZD" followed by the device's unique id, passed as the user id to the offer wall.
	/// </summary>
	private string appUserID;
	private bool switcherbanner;
	public GameObject TrialPayCMP;
	private Collider[] Colliders;
	public static Collider CurCollider;
	public WHandlerImpl handlerImpl;
	public GameObject banner;
	/// <summary>
	/// BuyChallBack may run outside the main thread, so it adds to SynapsyProducts under this lock
	/// and Update drains the list under the same lock.
	/// </summary>
	public static object SynapsyLock;
	public static List<int> SynapsyProducts;
	public static bool SynapsyUpdate;
	/// <summary>
	/// When the last timed interstitial was shown; ShowAd waits ADS_TIMEOUT seconds (420 by
	/// default) past this before the next.
	/// </summary>
	public static DateTime BannerTime;
	public static double NextBannerTime;
	public SponsorPay.SponsorPayPlugin sponsorPayPlugin;
	/// <summary>
	/// Polled every Update; dropped once its Update returns true.
	/// </summary>
	private GSPaymentJob gsPaymentThread;
	public GameObject LanlazoSplash;
	public TextMesh LanlazoSplashText;
	/// <summary>
	/// Saved by PauseGame; PauseContinue restores a frozen time scale if the game was already
	/// frozen before the pause, except on tutorial step 5.
	/// </summary>
	private float last_timescale = 1.0f;
	/// <summary>
	/// False while a ClickButton coroutine runs, so Update ignores new taps and clicks until that
	/// button has been handled.
	/// </summary>
	public bool isNullClick = true;
	/// <summary>
	/// Seconds FadeAudio takes to bring race music in.
	/// </summary>
	private float fadeTime = 5.0f;
	/// <summary>
	/// The system language name; DrawTimer picks the seconds suffix by it.
	/// </summary>
	private string _lang = string.Empty;
	private string appKey = "YOUR_SUPERSONIC_APP_KEY";
	private string extraParamName = "SDKPluginType";
	private string extraParamValue = "Unity";
	public string SPtoken = string.Empty;
	private Renderer LastGamepadGui;
	/// <summary>
	/// The colour ShowPauseMenu puts back on CurCollider when the pause menu opens.
	/// </summary>
	private Color GamepadGuiColor;
	private int indextest;
	private float TimeAtLastFrame;
	public bool IsDashboard;
	public int AmazonLoadTryCount;
	private bool OguryShow;
	private static bool NeedUnblockNextLevel;
	private float ButtonDelay = Menu.ButtDelayConst;
	#endregion
	#region JButtons

	public bool hasJoystick = false; //проверка на разрешение использования геймпада
	/// <summary>
	/// When true, stick down and up (keys 3 and 4) move along the row and stick left and right do
	/// nothing, for windows whose buttons are stacked vertically.
	/// </summary>
	bool invert_hv = false; // Inverted mode h and v coords (garage, map select)
	/// <summary>
	/// True for the length of one scroll_tr or scroll_about run, so held stick pushes cannot start
	/// overlapping scrolls.
	/// </summary>
	bool nscrollt = false; //prevent two scrolls same time
	public GameObject popup_jb_msg;//info msg with keys for gamepad
	public Assets.Scripts.JoystickScripts.JBCursorControl jb_cursor;//gamepad selection
	public TrackScroll track_scroll;
	public AboutScroll about_scroll;
	/// <summary>
	/// Set by PressJButton during a race and cleared by StartRace, pause continue, the result
	/// screen and the garage return, so a held button cannot carry into the next state.
	/// </summary>
	[HideInInspector] public bool now_pedal;
	[HideInInspector] public bool now_fire;
	[HideInInspector] public bool now_nitro;
	/// <summary>
	/// -1, 0 or 1 from the right stick (keys 11, 13 and 14), changed only while cur_state is
	/// "game".
	/// </summary>
	[HideInInspector] public float csteer;
	/// <summary>
	/// Set by ClearJLvls so that the next horizontal-only move re-points clvl at the row for
	/// ver_cur; ToNextMenu clears it after rebuilding the rows itself.
	/// </summary>
	private bool jnupdate;
	public Texture[] tutorial_imgs;
	public Material tutorialImg;
	public GameObject tutorialObj;
	/// <summary>
	/// The row being moved along, one of jblvl0 to jblvl3, chosen from ver_cur by SetButtonMaterial
	/// and SelectFirstJB.
	/// </summary>
	private List<GameObject> clvl;
	/// <summary>
	/// Set by OpenGarage so that UpgradeShop selects the third button of row 1 once, on the first
	/// redraw after entering the garage.
	/// </summary>
	private bool first_ogar;
	/// <summary>
	/// The selected button's own colour before highlighting, put back when the selection moves or a
	/// race starts.
	/// </summary>
	private Color cur_jb_color;
	/// <summary>
	/// Every gamepad-reachable button, addressed by fixed indices throughout this class, so the
	/// scene's array order must match those indices.
	/// </summary>
	public GameObject[] all_jb;//gamepad buttons
	/// <summary>
	/// The highlighted button; pad A clicks it through ClickButton(cur_sjb.name).
	/// </summary>
	private GameObject cur_sjb;
	/// <summary>
	/// Set once the result or final window is shown, so pad A clicks the selected button instead of
	/// acting as fire.
	/// </summary>
	private bool completed;
	/// <summary>
	/// The selection saved before a modal window (confirm, store, skin, fuel) opens; closing it
	/// calls SelectFirstJB(fh_cur, fv_cur) to return there.
	/// </summary>
	private int fh_cur;
	private int fv_cur;
	/// <summary>
	/// -1 means no button selected yet; the first stick push then selects index 0 instead of
	/// moving.
	/// </summary>
	private int hor_cur = -1;
	private int hor_old = -1;
	private int ver_cur = -1;
	/// <summary>
	/// Row 0 is only filled in the garage when the fuel panel is shown; SetButtonMaterial lets
	/// ver_cur reach 0 only while this list has buttons.
	/// </summary>
	private List<GameObject> jblvl0 = new List<GameObject>();
	private List<GameObject> jblvl1 = new List<GameObject>();
	private List<GameObject> jblvl2 = new List<GameObject>();
	private List<GameObject> jblvl3 = new List<GameObject>();
	/// <summary>
	/// The lowest row reachable with the stick; SetButtonMaterial clamps ver_cur to it.
	/// </summary>
	private int max_lvl = 2;
	#endregion

	/// <summary>
	/// Pad key 15 (back) does nothing while any of these windows is active.
	/// </summary>
	private List<GameObject> windowsWhereDontShowJbHelp = new List<GameObject>();

	/// <summary>
	/// Turns a flat JSON object into key/value pairs by stripping newlines, quotes and braces, then
	/// splitting on commas and colons: {"productId":"x","amount":"500"} gives productId=x and
	/// amount=500. A value holding ':' keeps only its first part, and a repeated key makes
	/// Dictionary.Add throw.
	/// </summary>
	public void myGrantSkuCallback( string purchaseData, string dataSignature ) {
		Debug.Log("purchaseData = " + purchaseData);
		purchaseData = purchaseData.Replace(Environment.NewLine, string.Empty);
		purchaseData = purchaseData.Replace("\"", string.Empty);
		purchaseData = purchaseData.Replace("{", string.Empty);
		purchaseData = purchaseData.Replace("}", string.Empty);
		var dataArr = purchaseData.Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries); //получаем массив "имя:значение"
		var Data = new Dictionary<string, string>();
		foreach (var protoPair in dataArr) {
			var protoArr = protoPair.Split(new char[] { ':' });
			if (protoArr.Length >= 2) {
				Data.Add(protoArr[0], protoArr[1]);
				Debug.Log("protoPair key = " + protoArr[0] + " value = " + protoArr[1]);
			}
		}
		// OnLoadGarage shows the splash on the next garage load.
		needLanlazoSplash = true;
		if (Data.ContainsKey("amount")){
			// The amount goes into the pending DonateCoinsPref, not straight into credits;
			// UpgrateCoins moves it into JCar.credits on the next shop or coin refresh, which
			// NeedUpdate triggers.
			int coins = System.Convert.ToInt32(Data["amount"]);
			int myCoins = 0;
			if (PlayerPrefs.HasKey("DonateCoinsPref")){
				myCoins = PlayerPrefs.GetInt("DonateCoinsPref");
			}
			myCoins += coins;
			PlayerPrefs.SetInt("DonateCoinsPref", myCoins);

			int offerFlag = 0;

			if (PlayerPrefs.HasKey("Offer")){
				offerFlag = PlayerPrefs.GetInt("Offer");
			}
			// A non-zero "Offer" flag is consumed here instead of marking ads as bought;
			// SetOtherKey repeats the same check on its own.
			if (offerFlag == 0){
				SetOtherKey(329);
			}else {
				PlayerPrefs.SetInt("Offer", 0);
			}

			PlayerPrefs.Save();
			Menu.NeedUpdate = true;
		}

		if (!Data.ContainsKey("productId")){
			Debug.LogError("myGrantSkuCallback: Data.ContainsKey(productId) return false!");
			return;
		}
		var sku = Data["productId"];
		Debug.Log("prodID = " + sku);

		// The SDK maps the SKU to a product index; on non-iOS index 3 is the open-everything
		// purchase, any other index adds coins from the store's table.
		int idProd = TalriNix.SDK.Natives.profileGetProductIndexBySKU(sku);
				
		if (idProd == 3 && !Menu.is_iOS) {
			BuyAll();
		}else{			
			Addcoins(idProd);
		}
	}

	private void logDictionary( Dictionary<string, object> dict ) {
		foreach (var kv in dict) {
			Debug.Log(kv.Key + ": " + kv.Value);
		}
	}

	private void noMoreOffersEvent() {
		Debug.Log("Host App log: noMoreOffersEvent");
	}

	/// <summary>
	/// Adds every "receivedCredits" entry to the pending coins; the value goes through ToString and
	/// Convert.ToInt32, so a non-numeric value throws FormatException.
	/// </summary>
	private void onAdFinishedEvent( Dictionary<string, object> dict ) {
		Debug.Log("Host App log: onAdFinishedEvent");
		logDictionary(dict);
		int coins = 0;
		if (PlayerPrefs.HasKey("DonateCoinsPref")) {
			coins = PlayerPrefs.GetInt("DonateCoinsPref");
		}
		foreach (var kv in dict) {
			Debug.Log("kv.Key == " + kv.Key);
			if (kv.Key == "receivedCredits") {
				int credits = System.Convert.ToInt32(kv.Value.ToString());
				coins += credits;
				Debug.Log("Coins = " + coins);
			}
		}
		PlayerPrefs.SetInt("DonateCoinsPref", coins);
		PlayerPrefs.Save();
		Menu.NeedUpdate = true;
	}

	private void onInitFailEvent( Dictionary<string, object> dict ) {
		Debug.Log("Host App log: onInitFailEvent");
		logDictionary(dict);
	}

	private void onInitSuccessEvent( Dictionary<string, object> dict ) {
		Debug.Log("Host App log: onInitSuccessEvent");
		didInit = true;
		logDictionary(dict);
	}

	/// <summary>
	/// Keeps a single Menu alive across scene loads; a second copy, for example from reloading the
	/// scene that holds it, destroys its own object before doing anything else.
	/// </summary>
	void Awake() {
		if (instance != null) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		cur_state = "menu";
		// JoysticController must sit on the same object, or the next line throws a
		// NullReferenceException.
		ScriptJoysticController = GetComponent<JoysticController>();
		hasJoystick = Joystick.Detect();
		ScriptJoysticController.enabled = hasJoystick;
		// The rest only runs with the Gamesure SDK: it marks ads as bought, initialises the SDK
		// and starts authorisation on a new thread.
		if (!Assets.Scripts.GSsdk.GsSdk.IsAvailable()) {
			return;
		}
		SetOtherKey(329);
		Assets.Scripts.GSsdk.GsSdk.Init();
		var authThread = new Thread(new ThreadStart(Assets.Scripts.GSsdk.GsSdk.Autorization));
		authThread.Start();
		// Spins until the new thread has left the Unstarted state, then sleeps 1 ms, so
		// Autorization is under way before Awake returns.
		while (authThread.ThreadState == ThreadState.Unstarted) { }
		Thread.Sleep(1);
	}
	
	/// <summary>
	/// The order matters: other_key and Coins must be loaded before isAdv and AdvCheck, is_iOS must
	/// be settled before UpdateDonateButtons and the fuel setup, and the gamepad rows are built
	/// last because ToNextMenu needs the window fields.
	/// </summary>
	void Start() {
		Debug.Log("Start Start");
		Menu.CurCollider = null;
		LoadAmazonAch = false;
		LoadAmazonRait = false;
		switcherbanner = false;
		SwithOfferFlag = 0;
		Menu.NeedUnblockNextLevel = false;
		// Prepare
		base.useGUILayout = false;
		Input.multiTouchEnabled = true;
		Menu.SynapsyUpdate = false;
		Menu.NextBannerTime = 120;
		Menu.SynapsyLock = new object();
		Menu.SynapsyProducts = new List<int>();
		appUserID = "ZD" + SystemInfo.deviceUniqueIdentifier;
		is_iOS = false;
		Menu.isCheat = false;
		AMAZONPRDCTS = false;
		Banners.gameState = Banners.state.menu;
		_lang = Application.systemLanguage.ToString();
		// The saved ads key and coin balance are the source for Banners.other_key and JCar.credits
		// until a purchase changes them.
		Banners.other_key = PlayerPrefs.GetInt("other_key");
		JCar.credits = PlayerPrefs.GetInt("Coins");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		last_window = main_menu;
		IsSuperSonic = false;
		TrialPay = false;

		// A non-empty OGURY property switches on WPresage and its handler, which ShowAd's first ad
		// uses.
		Menu.OGURY = TalriNix.SDK.Properties.Get("OGURY", string.Empty);

		Debug.Log("Start 0");
		
		if (TalriNix.SDK.Properties.Get("IosBalance", string.Empty) == "1")
		{
			Menu.is_iOS = true;
		}

		if (TalriNix.SDK.Properties.Get("SYNPRDCTS", string.Empty) != string.Empty)
		{
			Menu.IsSynapsy = true;
		}

		if (TalriNix.SDK.Properties.Get("isCHEAT", string.Empty) == "1")
		{
			Menu.isCheat = true;
		}

		if (TalriNix.SDK.Properties.Get("AMAZONPRDCTS", string.Empty) != string.Empty)
		{
			AMAZONPRDCTS = true;
		}

		if (TalriNix.SDK.Properties.Get("PermBanners", string.Empty) != string.Empty)
		{
			Menu.PermBanners = true;
		}

		// Reset to 0 on every start, so the offer-wall button in ClickButton takes its do-nothing
		// branch unless something sets the key again during the session.
		PlayerPrefs.SetInt("OFFERS_CFG", 0);
        
		// Car 0 is always owned, even on a fresh install.
		if( !PlayerPrefs.HasKey("Car0.Bought") ){
			PlayerPrefs.SetInt("Car0.Bought", 1);
		}
		// Car 4 always has its saw, whatever was saved before.
		PlayerPrefs.SetInt("Car4.Saw", 1);
		// Other
		Debug.Log("Start 1");
		if (AmazonSdk != null) {
			AmazonSdk.SetActive(AMAZONPRDCTS);
		}
		if (OGURY != string.Empty) {
			Debug.Log("OGURY init");
			WPresage.Initialize();
			Debug.Log("OGURY init fin");
			handlerImpl = new WHandlerImpl();
			Debug.Log("OGURY handlerImpl fin");
		}
		Debug.Log("Start 4");
		// With the IsWildtangent property set to "1", payments recorded by that store are turned
		// into pending coins at every start.
		if (TalriNix.SDK.Properties.Get("IsWildtangent", string.Empty) == "1") {
			WildTangentDonate("1");
			Menu.SetOtherKey(329);
		}
		Debug.Log("Start 7");
		if (IsSynapsy)
		{
			TalriNix.SDK.Natives.InitSynapsy();
			SetOtherKey(329);
		}
		
		// The prefs store 0 for on, so a missing key, which GetInt reads as 0, means sound and
		// music are on.
		if (PlayerPrefs.GetInt("isSound") == 0) {
			isSound = true;
		}else {
			isSound = false;
		}
		// Sound?
		if (PlayerPrefs.GetInt("isMusic") == 0) {
			isMusic = true;
		}else {
			isMusic = false;
		}
		// No case in ClickButton matches this name, so the call only runs the coroutine's 0.1 s
		// real-time wait and its colour and isNullClick reset.
		StartCoroutine(ClickButton("shit lags!"));
		Debug.Log("Start 9");
		ChangeScreenScale();
		
		Instantiate(sounds);
		
		UpdateMainButtons();
		CheckFreeRide();		
		AddStarsPoints();
		UpdateDonateButtons();
		Debug.Log("Start 10");
		// iOS builds use the fuel economy: a fresh install starts with a full tank, refill since
		// the last session is added, the restart button goes and cars 2 to 5 get fixed prices.
		if (is_iOS) {
			if (!PlayerPrefs.HasKey("global_fuel")) {
				PlayerPrefs.SetInt("global_fuel", MaxFuelForCurrentLevel());
			}
			CheckFuelForRefresh();
			Destroy(button_restart);
			button_to_garage.transform.localPosition = new Vector3(0.43f, -0.45f, 0.36f);
			// Overrides cars 2 to 5 with 7000, 10000, 12000 and 15000; indices above 5 keep their
			// inspector values.
			for (int i = 2; i < cars_price.Length; ++i) {
				if (i == 2) {
					cars_price[i] = 7000;
				}else if (i == 3) {
					cars_price[i] = 10000;
				}else if (i == 4) {
					cars_price[i] = 12000;
				}else if (i == 5) {
					cars_price[i] = 15000;
				}
			}
		}else {
			// Non-iOS builds have no fuel, so the panel is destroyed and the shop buttons move
			// down; later code tests fuel_panel for null before reading it.
			bottom_buttons_standart.localPosition = new Vector3(bottom_buttons_standart.localPosition.x, -0.8f, bottom_buttons_standart.localPosition.z);
			Destroy(fuel_panel);
		}

		Debug.Log("Start 11");
		// Both saved forms, 329 and 3290, mean ads were bought; the key is normalised to 329
		// because ShowAd and LoadAd test only that value.
		if ((Banners.other_key == 3290) || (Banners.other_key == 329)) {
			Banners.other_key = 329;
			isAdv = false;
		}else {
			isAdv = true;
		}
		AdvCheck();

		#region disable social buttons
		if (Assets.Scripts.EnableShareSocial.ShowShareButton.Show()) {
			butt_share.SetActive(true);
		}else {
			butt_share.SetActive(false);
		}

		// Both properties default to "0", which hides their buttons, so the rating and RSS buttons
		// only appear when the settings name them.
		if (TalriNix.SDK.Properties.Get("Wap_Java", "0") == "0") {
			main_rating.SetActive(false);
		}else {
			main_rating.SetActive(true);
		}

		if (TalriNix.SDK.Properties.Get("SARTEN0", "0") == "0") {
			RssButton.SetActive(false);
		}else {
			RssButton.SetActive(true);
		}

		if ( TalriNix.SDK.Natives.isExternalNetworkURLAvailable(TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetwork.EXTERNAL_NETWORK_FACEBOOK)) {
			FbButton.SetActive(true);
		}else {
			FbButton.SetActive(false);
		}

		if ( TalriNix.SDK.Natives.isExternalNetworkURLAvailable(TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetwork.EXTERNAL_NETWORK_TWITTER)) {
			TwButton.SetActive(true);
		}else {
			TwButton.SetActive(false);
		}

		if ( TalriNix.SDK.Natives.isExternalNetworkURLAvailable(TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetwork.EXTERNAL_NETWORK_VKONTAKTE)) {
			VKButton.SetActive(true);
		}else {
			VKButton.SetActive(false);
		}
		#endregion disable social buttons


		#region jbHelp
		// With a pad the selection colour becomes red and the help popup opens. Without one, a
		// basic main-menu row is still built so that SelectFirstJB, forced on a later reconnect,
		// has buttons to select.
		if (hasJoystick) {
			// Set right color
			selected_color_light = Color.red;

			// And show popup_jb_msg
			ToNextMenu(popup_jb_msg);
		}else {
			jblvl1.Add(all_jb[0]);
			Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
			Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
			Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
			Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
			jblvl1.Add(all_jb[4]);
			jblvl2.Add(all_jb[5]);
		}

		// PressJButton key 15 checks this list, so it must be filled before any pad input arrives.
		FillCollectionOfWindowsWhereuserCantCallJbHelp();
		
		#region Lanlazo callback
		// The Lanlazo object is optional; when present, its purchase grants are routed to
		// myGrantSkuCallback.
		var lanlazoAndroidObject = GameObject.Find("LanlazoAndroidObject");
		if( lanlazoAndroidObject != null ) {
			var lanlazoAndroidInterface = lanlazoAndroidObject.GetComponent<LanlazoManager>();
			lanlazoAndroidInterface.grantSku += myGrantSkuCallback;
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// These are the modal windows over which the pad's back button must not open the help popup.
	/// </summary>
	private void FillCollectionOfWindowsWhereuserCantCallJbHelp() {
		windowsWhereDontShowJbHelp.Add(pause);
		windowsWhereDontShowJbHelp.Add(complete);
		windowsWhereDontShowJbHelp.Add(tutorial_garage);
		windowsWhereDontShowJbHelp.Add(confirm_window);
		windowsWhereDontShowJbHelp.Add(fuel_buy_window);
		windowsWhereDontShowJbHelp.Add(fuel_low_window);
		windowsWhereDontShowJbHelp.Add(select_car_skin);
		windowsWhereDontShowJbHelp.Add(reset_window);
		windowsWhereDontShowJbHelp.Add(donate_window);
		windowsWhereDontShowJbHelp.Add(pre_donate_window);
		windowsWhereDontShowJbHelp.Add(unblock_level);
		windowsWhereDontShowJbHelp.Add(tutorial_bg);
		windowsWhereDontShowJbHelp.Add(final_window);
	}

	/// <summary>
	/// Hides the result window and reloads the same track through StartRace, which later sets the
	/// state to game.
	/// </summary>
	void RestartRace() {
		complete.SetActive(false);
		gameplay_butons.SetActive(false);
		StartCoroutine("StartRace");
		Banners.gameState = Banners.state.selectLevel;
	}

	/// <summary>
	/// Chooses the Android or iOS store buttons, then stacks the visible ones upward 1.25 units
	/// apart through InitDonateButtonPos: starting at y, the first shown button sits at y, the next
	/// at y + 1.25, and a hidden one leaves no gap.
	/// </summary>
	public void UpdateDonateButtons() {
		GameObject[] ButtArray;

		// Is Gamesure active?
		// Ignore G-Market user when Gamesure is active
		bool isGsdkNative = false;
		// Gamesure or any non-iOS build uses don_buttons; only iOS without Gamesure uses the iOS
		// list.
		if ( Assets.Scripts.GSsdk.GsSdk.IsAvailable() || !is_iOS) {
			ButtArray = don_buttons;
			isGsdkNative = true;
		}else {
			ButtArray = don_ios_buttons;
		}

		float currPosition = ButtArray[0].transform.position.y;
		if ( isGsdkNative ) {
			// Gamesure/Android
			if ( Assets.Scripts.GSsdk.GsSdk.IsAvailable() ) {
				ButtArray[0].SetActive(false);
				ButtArray[4].SetActive(false);
				// Allow only Gamesure
				currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[6], 5, true);
				currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[1], 0, true);
				currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[2], 1, true);
				currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[3], 2, true);
			}else {
				ButtArray[6].SetActive(false);
				// Allow only G-Market
				currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[0], 3, false);
				currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[1], 5, false);
				currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[2], 2, false);
				currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[3], 1, false);
			}

			if (TalriNix.SDK.Properties.Get("Lanlazo", string.Empty) != string.Empty) {
				currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[5], 0, true);
			}else {
				ButtArray[5].SetActive(false);
			}
		}else {
			currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[0], 4, false);
			currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[1], 3, false);
			currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[2], 2, false);
			currPosition = Menu.InitDonateButtonPos(currPosition, ButtArray[3], 1, false);
			ButtArray[5].SetActive(false);
		}

		// Disable Donate button
		if ( !ButtArray[0].activeSelf &&
		    !ButtArray[1].activeSelf &&
		    !ButtArray[2].activeSelf &&
		    !ButtArray[3].activeSelf &&
		    !ButtArray[5].activeSelf) {
			DonateButton.SetActive(false);
		}
	}

	/// <summary>
	/// Places Button at y = NewPosition and returns the y for the next button, or hides it and
	/// returns NewPosition unchanged. Non-iOS product 3 is also hidden once open_all is 666,
	/// because the open-everything purchase has already been applied.
	/// </summary>
	private static float InitDonateButtonPos( float NewPosition, GameObject Button, int ItemID, bool skip = false ) {
		if ( skip || TalriNix.SDK.Natives.profileIsProductSupported(ItemID) ) {
			if ( !is_iOS && ItemID == 3 && PlayerPrefs.GetInt("open_all") == 666) {
				Button.SetActive(false);
				return NewPosition;
			}
			Vector3 pos = Button.transform.position;
			pos.y = NewPosition;
			Button.transform.position = pos;
			Button.SetActive(true);
			return NewPosition + 1.25f;
		}else {
			Button.SetActive(false);
			return NewPosition;
		}
	}

	/// <summary>
	/// Without ads the result and pause button groups move to fill the banner's space; with ads
	/// both groups sit higher to leave it free.
	/// </summary>
	public void AdvCheck() {
		Debug.Log("ADV = " + isAdv);
		if (isAdv == false) {
			complete_group_top.localPosition = new Vector3(-1.0f, 1.5f, 0.1f);
			complete_group_bottom.localPosition = new Vector3(-1.0f, -1.5f, 0.1f);
			pause_group_top.localPosition = new Vector3(-1.0f, 0.5f, 0.1f);
			pause_group_bottom.localPosition = new Vector3(-1.0f, -2.5f, 0.1f);
		}else {
			Debug.Log("adv");
			complete_group_top.localPosition = new Vector3(-1.0f, 2.3f, 0.1f);
			complete_group_bottom.localPosition = new Vector3(-1.0f, -1.0f, 0.1f);
			pause_group_top.localPosition = new Vector3(-1.0f, 1.0f, 0.1f);
			pause_group_bottom.localPosition = new Vector3(-1.0f, -1.5f, 0.1f);
		}
	}

	/// <summary>
	/// Screens narrower than 1.4:1, such as 4:3 (1.33), get an orthographic size of 6, which shows
	/// more height; wider ones such as 16:9 (1.78) get 5.
	/// </summary>
	void ChangeScreenScale() {
		var needed = 6.0f;
		var aspect = (float) Screen.width / Screen.height;
		if (aspect < 1.4f) {
			needed = 6.0f;
		}else {
			needed = 5.0f;
		}
		camera.orthographicSize = needed;
	}

	/// <summary>
	/// Scene 2 is the garage and every scene above 2 is a track.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		Debug.Log("LevelLoaded: " + level);
		if (level == 2) {
			OnLoadGarage();
			if (isMusic) {
				if (!SoundScript.MenuMusic.isPlaying) {
					SoundScript.MenuMusic.Play();
				}
			}
			if (SoundScript.RaceMusic.isPlaying) {
				SoundScript.RaceMusic.Pause();
			}

			if( is_iOS ) {
				DrawFuelBar();
			}

			// The tutorial sets noad to skip one ad; it is cleared on every garage load either
			// way.
			if (!noad) {
				ShowAd();
			}
			noad = false;

		}else if (level > 2) {
			Menu.isBlockMenuTouch = true;
			main_menu_bg.SetActive(false);
			main_menu_loading.SetActive(false);
			gameplay_butons.SetActive(true);
			// Each track load spawns the car picked in the garage; StartRace has already destroyed
			// the previous instance.
			instance_car = (GameObject) (Instantiate(prefab_cars[current_car_id]));
			// Sounds in race
			if (isMusic) {
				SoundScript.MenuMusic.Stop();
				StartCoroutine(FadeAudio(SoundScript.RaceMusic, fadeTime, Fade.In));
			}
		}
	}

	public static void PlaySound( AudioSource _audio ) {
		if (isSound) {
			_audio.Play();
		}
	}

	/// <summary>
	/// Shows the main menu at level 0, opens the options and info groups per their flags, and shows
	/// the crossed-out icon when sound or music is off.
	/// </summary>
	void UpdateMainButtons() {
		main_menu.SetActive(true);
		menu_level = 0;
		if (ifShowOptions) {
			options_group.SetActive(true);
		}else {
			options_group.SetActive(false);
		}
		if (ifShowInfo) {
			info_group.SetActive(true);
		}else {
			info_group.SetActive(false);
		}

		if (isSound) {
			disable_sound.SetActive(false);
		}else {
			disable_sound.SetActive(true);
		}
		if (isMusic) {
			disable_music.SetActive(false);
		}else {
			disable_music.SetActive(true);
		}

		if (!ifShowOptions) {
			options_group.SetActive(false);
		}
		if (!ifShowInfo) {
			info_group.SetActive(false);
		}
	}

	/// <summary>
	/// Stores the inverted flag because the key uses 0 for on.
	/// </summary>
	void ChangeSound() {
		isSound = !isSound;
		if (isSound) {
			PlayerPrefs.SetInt("isSound", 0);
		}else {
			PlayerPrefs.SetInt("isSound", 1);
		}
	}

	void ChangeMusic() {
		isMusic = !isMusic;
		if (isMusic) {
			PlayerPrefs.SetInt("isMusic", 0);
		}else {
			PlayerPrefs.SetInt("isMusic", 1);
		}
	}

	/// <summary>
	/// Star thresholds per level: row 2 uses 10 for all, rows 3 to 7 rise from a blue-to-silver
	/// limit to a silver-to-gold limit.
	/// </summary>
	void AddStarsPoints() {
		tracks_points[2, 0] = 10;
		tracks_points[2, 1] = 10;
		tracks_points[2, 2] = 10;

		tracks_points[3, 0] = 1600;
		tracks_points[3, 1] = 1800;
		tracks_points[3, 2] = 2000;

		tracks_points[4, 0] = 3400;
		tracks_points[4, 1] = 3600;
		tracks_points[4, 2] = 3800;

		tracks_points[5, 0] = 2700;
		tracks_points[5, 1] = 2900;
		tracks_points[5, 2] = 3100;

		tracks_points[6, 0] = 2300;
		tracks_points[6, 1] = 2500;
		tracks_points[6, 2] = 2700;

		tracks_points[7, 0] = 3500;
		tracks_points[7, 1] = 4500;
		tracks_points[7, 2] = 5500;
	}

	/// <summary>
	/// Free ride opens once all five tracks (levels 3 to 7) have a non-zero score, and the mode
	/// label follows.
	/// </summary>
	public void CheckFreeRide() {
		if (PlayerPrefs.GetInt("Level3") != 0 &&
		    PlayerPrefs.GetInt("Level4") != 0 &&
		    PlayerPrefs.GetInt("Level5") != 0 &&
		    PlayerPrefs.GetInt("Level6") != 0 &&
		    PlayerPrefs.GetInt("Level7") != 0) {
			isFreeRide = true;
			select_mode.text = DoTranslate("MODE_FREERIDE");
		}else {
			isFreeRide = false;
			select_mode.text = DoTranslate("MODE_STORY");
		}
	}
	/// <summary>
	/// Rebuilds the garage rows for the pad: row 0 holds the fuel button only while the fuel panel
	/// is shown, row 1 the shop buttons (the paint button only when no skin purchase is pending),
	/// row 2 the car arrows and buy buttons, row 3 the bottom buttons.
	/// </summary>
	void JBReturnToGarage() {
		hor_cur = -1;
		ver_cur = -1;
		ClearJLvls();
		jb_cursor.SetActiveF(false);
		invert_hv = false;

		if (current_car_id > -1) {
			if ((fuel_panel != null) && fuel_panel.activeSelf) {
				jblvl0.Add(all_jb[77]);
			}

			if (PlayerPrefs.GetInt("Car" + current_car_id + ".Bought") == 1) {
				jblvl1.Add(all_jb[23]);
				jblvl1.Add(all_jb[24]);
				if (!buy_skin_button.activeSelf) {
					jblvl1.Add(all_jb[25]);
				}
				jblvl1.Add(all_jb[26]);
				jblvl1.Add(all_jb[27]);
			}else {
				jblvl1.Add(all_jb[23]);
				jblvl1.Add(all_jb[24]);
				jblvl1.Add(all_jb[27]);
			}
		}

		if (current_car_id == 0) {
			jblvl2.Clear();
			jblvl2.Add(all_jb[28]);
			if (buy_car_button.activeSelf) {
				jblvl2.Add(buy_car_button);
			}
			jblvl2.Add(all_jb[30]);
			jblvl2.Add(all_jb[31]);
		}else {
			jblvl2.Clear();
			jblvl2.Add(all_jb[28]);
			jblvl2.Add(all_jb[29]);
			if (buy_car_button.activeSelf) {
				jblvl2.Add(buy_car_button);
			}
			// The last car has no next arrow.
			if (current_car_id != prefab_cars.Length - 1) {
				jblvl2.Add(all_jb[30]);
			}
			jblvl2.Add(all_jb[31]);
		}

		if (buy_skin_button.activeSelf) {
			// The skin purchase button goes right after the previous-car arrow, at index 2 when
			// the left arrow is shown and index 1 otherwise.
			jblvl2.Insert(left_arrow.activeSelf ? 2 : 1, all_jb[66]);
		}

		jblvl3.Add(all_jb[32]);
		Joystick.AddJbButtonToCollection(jblvl3, all_jb[33]);
		jblvl3.Add(all_jb[34]);

		max_lvl = 3;
		cur_state = "menu";
		last_window = upgrades;
	}
	/// <summary>
	/// Unplugging the pad in a race opens the pause menu; the controller script is then turned off
	/// until a pad returns.
	/// </summary>
	void PausGameWhenJoystickWasDisconnected() {
		var curHasJoy = Joystick.Detect();
		if (hasJoystick && !curHasJoy && cur_state == "game") {
			ShowPauseMenu();
		}

		hasJoystick = curHasJoy;
		ScriptJoysticController.enabled = hasJoystick;
	}

	/// <summary>
	/// Scrolls the track list for 20 frames' worth of scaled time, about 0.33 s at 60 fps, while
	/// nscrollt blocks further stick moves.
	/// </summary>
	IEnumerator scroll_tr( float _sign ) {
		track_scroll.deltaX = _sign * 0.2f;
		nscrollt = true;
		yield return new WaitForSeconds(20 * Time.deltaTime);
		track_scroll.deltaX = 0;
		nscrollt = false;
	}
	IEnumerator scroll_about( float _sign ) {
		about_scroll.deltaY = _sign * 0.2f;
		nscrollt = true;
		yield return new WaitForSeconds(20 * Time.deltaTime);
		about_scroll.deltaY = 0;
		nscrollt = false;
	}

	/// <summary>
	/// Moves the pad selection. A vertical step changes rows within 1 (or 0) to max_lvl; a
	/// horizontal step moves along the row. On a row change the index comes from the new row's
	/// button nearest in x to the current one, and the index is clamped to the row. The old button
	/// gets its colour back and the new one is highlighted.
	/// </summary>
	void SetButtonMaterial( int _hor, int _ver ) {
		if (jblvl1.Count == 0) {
			return;
		}

		if (_ver != 0) {
			// On track select, the position in row 2 is remembered when leaving it and restored
			// when returning, before the nearest-button pick below runs.
			if(last_window.name == "select_track" && ver_cur == 2) hor_old = hor_cur;

			ver_cur += _ver;

			// Row 0 is reachable only while jblvl0 holds a button.
			if (ver_cur < 1 && jblvl0.Count == 0) ver_cur = 1;
			if (ver_cur > max_lvl) ver_cur = max_lvl;

			if(last_window.name == "select_track" && ver_cur == 2) hor_cur = hor_old;
			switch (ver_cur) {
				case 0:
					clvl = jblvl0;
				break;
				case 1:
					clvl = jblvl1;
				break;
				case 2:
					clvl = jblvl2;
				break;
				case 3:
					clvl = jblvl3;
				break;
			}
		}else if(ver_cur == -1) {
			ver_cur = 1;
			clvl = jblvl1;
		}else if (jnupdate) {
			jnupdate = false;
			switch (ver_cur) {
				case 1:
					clvl = jblvl1;
				break;
				case 2:
					clvl = jblvl2;
				break;
				case 3:
					clvl = jblvl3;
				break;
			}
		}
		hor_cur += _hor;

		if (_ver != 0) {
			// Only applies after a row change; with no current button it keeps hor_cur as it is.
			hor_cur = Joystick.GetNeedButUsePosition(clvl, max_lvl, hor_cur, cur_sjb);
		}

		if (hor_cur < 0) {
			hor_cur = 0;
		}
		if (hor_cur >= clvl.Count) {
			hor_cur = (clvl.Count - 1);
		}
		if (cur_sjb != null) {
			cur_sjb.renderer.material.color = cur_jb_color;
			Joystick.SetColorForDonate(cur_sjb, cur_jb_color);
		}
		cur_sjb = clvl[hor_cur];
		cur_jb_color = clvl[hor_cur].renderer.material.color;
		clvl[hor_cur].renderer.material.color = selected_color_light;
		Joystick.SetColorForDonate(clvl[hor_cur], selected_color_light);

		// On track select, moving among row 2's middle buttons (indices 1 to 4 of the list
		// starting with select_desert) leaves the cursor frame where it is while the list scrolls.
		if(last_window.name == "select_track") {
			bool skipRedraw = true;
			if(ver_cur == 2  && jblvl2[0].name == "select_desert" && hor_cur > 0 && hor_cur < 5) skipRedraw = false;
			if(skipRedraw) Joystick.ReDrawJBC(clvl[hor_cur].transform.position, clvl[hor_cur].transform.localScale.x, clvl, hor_cur, jb_cursor);
		}else {
			Joystick.ReDrawJBC(clvl[hor_cur].transform.position, clvl[hor_cur].transform.localScale.x, clvl, hor_cur, jb_cursor);
		}
	}

	/// <summary>
	/// Empties all four rows; jnupdate makes the next horizontal move re-point clvl at the rebuilt
	/// row.
	/// </summary>
	private void ClearJLvls() {
		jblvl0.Clear();
		jblvl1.Clear();
		jblvl2.Clear();
		jblvl3.Clear();
		jnupdate = true;
	}

	/// <summary>
	/// After a race, the pad rows hold the result window's buttons only, with the second one on
	/// non-iOS builds only, and A stops acting as fire.
	/// </summary>
	public void JBComplete() {
		completed = true;
		now_pedal = false;
		hor_cur = -1;
		ver_cur = -1;

		ClearJLvls();
		jblvl1.Add(all_jb[55]);
		if (!is_iOS) {
			jblvl1.Add(all_jb[63]);
		}
		max_lvl = 1;
		SelectFirstJB(0, 1);

		jb_cursor.SetActiveF(false);
	}

	public void JBShowFinalWindow() {
		completed = true;
		now_pedal = false;
		hor_cur = -1;
		ver_cur = -1;

		ClearJLvls();
		jblvl1.Add(all_jb[58]);
		max_lvl = 1;
		SelectFirstJB(0, 1);

		jb_cursor.SetActiveF(false);
	}

	/// <summary>
	/// Selects the given button and highlights it. It does nothing without a pad unless forced,
	/// which the reconnect check does. Only rows 1 to 3 are switched here, so _ver 0 keeps the
	/// current row; the cursor frame is placed later by LateUpdateJBPos.
	/// </summary>
	private void SelectFirstJB( int _hor, int _ver, bool forceSet = false ) {
		if (hasJoystick || forceSet) {
			hor_cur = _hor;
			ver_cur = _ver;

			switch (ver_cur) {
				case 1:
					clvl = jblvl1;
				break;
				case 2:
					clvl = jblvl2;
				break;
				case 3:
					clvl = jblvl3;
				break;
			}
			if (cur_sjb != null) {
				cur_sjb.renderer.material.color = cur_jb_color;
				Joystick.SetColorForDonate(cur_sjb, cur_jb_color);
			}
			cur_sjb = clvl[hor_cur];
			cur_jb_color = clvl[hor_cur].renderer.material.color;
			clvl[hor_cur].renderer.material.color = selected_color_light;
			Joystick.SetColorForDonate(clvl[hor_cur], selected_color_light);
			StartCoroutine(LateUpdateJBPos(clvl[hor_cur]));
		}
	}

	/// <summary>
	/// Waits for the end of the frame and then 0.2 s of real time, so windows opened in the same
	/// frame have their layout and the wait also ends while the time scale is 0 during pause.
	/// </summary>
	private IEnumerator LateUpdateJBPos( GameObject _obj ) {
		yield return new WaitForEndOfFrame();

		float pauseEndTime = Time.realtimeSinceStartup + 0.2f;
		while (Time.realtimeSinceStartup < pauseEndTime) { yield return 0; }

		Vector3 trpos = _obj.transform.position;
		// Per-button offsets put the frame over the visible part of these buttons.
		if (_obj.name == "up_go") {
			trpos = new Vector3(trpos.x, trpos.y - 1.2f, trpos.z);
		}
		if (_obj.name == "res_cancel") {
			trpos = new Vector3(trpos.x - 0.2f, trpos.y + 0.6f, trpos.z);
		}
		if (_obj.name == "ach_cancel") {
			trpos = new Vector3(trpos.x + 0.030f, trpos.y + 0.29f, trpos.z);
		}
		if (_obj.name == "p_continue") {
			trpos = new Vector3(trpos.x, trpos.y + 0.45f, trpos.z);
		}
		if (_obj.name == "day_garage") {
			trpos = new Vector3(trpos.x - 0.25f, trpos.y, trpos.z);
		}
		if (_obj.name == "jhelp_ok") {
			trpos = new Vector3(trpos.x - 0.27f, trpos.y + 0.55f, trpos.z);
		}
		// These checks read the selection at the moment the wait ends, which may have moved since
		// the coroutine started.
		if (clvl[hor_cur].name == "pre_donate_cancel" || clvl[hor_cur].name == "pre_donate_ok") {
			trpos = new Vector3(trpos.x - 0.2f, trpos.y + 0.6f, trpos.z);
		}
		if (clvl[hor_cur].name == "shop_cancel" || clvl[hor_cur].name == "shop_ok") {
			trpos = new Vector3(trpos.x - 0.2f, trpos.y + 0.6f, trpos.z);
		}
		if (clvl[hor_cur].name == "donate_cancel") {
			trpos = new Vector3(trpos.x, trpos.y + 0.45f, trpos.z);
		}
		jb_cursor.SetPosition(trpos);
		if (!jb_cursor.isActive) {
			jb_cursor.SetActiveF(true);
		}
		jb_cursor.ReDraw(_obj.transform.localScale.x);
	}

	/// <summary>
	/// Handles a pad event; the key numbers are the ones JoysticController sends. Keys 1 to 4 move
	/// the selection and scroll lists, 5 clicks the selected button or releases fire, 6 to 14 drive
	/// the race inputs, and 15 opens the help popup.
	/// </summary>
	public void PressJButton( int _key_id ) {
		switch (_key_id) {
			case 1: //Left_left
				if (!invert_hv) {
					if (!nscrollt) {
						// The first push with nothing selected picks index 0 instead of moving.
						if (hor_cur == -1) {
							hor_cur = 0;
							SetButtonMaterial(0, 0);
						}else {
							SetButtonMaterial(-1, 0);
						}
						// On track select, moving left in row 2 before index 5 scrolls the list
						// right; moving right from index 2 on scrolls it left.
						if ((last_window.name == "select_track") && (ver_cur == 2) && (hor_cur < 5) ) {
							StartCoroutine(scroll_tr(1f ));
						}
					}
				}
				break;
			case 2: //Left_right
				if (!invert_hv) {
					if (!nscrollt) {
						Debug.Log("Right_right");
						if (hor_cur == -1) {
							hor_cur = 0;
							SetButtonMaterial(0, 0);
						}else {
							SetButtonMaterial(1, 0);
						}
						if ((last_window.name == "select_track") &&  (ver_cur == 2) && (hor_cur >= 2) ) {
							StartCoroutine(scroll_tr(-1f ));
						}
					}
				}
				break;
			case 3: //Left_down
				if (invert_hv) {
					if (!nscrollt) {
						if (hor_cur == -1) {
							hor_cur = 0;
							SetButtonMaterial(0, 0);
						}else {
							SetButtonMaterial(1, 0);
						}
						if ((last_window.name == "select_track") && (ver_cur == 2) && (hor_cur >= 2) ) {
							StartCoroutine(scroll_tr(-1f));
						}
					}
				}else {
					if (!nscrollt) {
						if (credits_window.activeSelf) {
							StartCoroutine(scroll_about(-1f));
						}
					}

					// With nothing selected, down sets ver_cur to 0 so the step below lands on row
					// 1; up sets it to 1, and the step below goes to row 0 or is clamped back to
					// row 1 when jblvl0 is empty.
					if (ver_cur == -1) {
						ver_cur = 0;
					}
					SetButtonMaterial(0, 1);
				}
				break;
			case 4: //Left_up
				if (invert_hv) {
					if (!nscrollt) {
						if (hor_cur == -1) {
							hor_cur = 0;
							SetButtonMaterial(0, 0);
						}else {
							SetButtonMaterial(-1, 0);
						}
						if ((last_window.name == "select_track") && (ver_cur == 2) && (hor_cur < 5) ) {
							StartCoroutine(scroll_tr(1f));
						}
					}
				}else {
					if (!nscrollt) {
						if (credits_window.activeSelf) {
							StartCoroutine(scroll_about(1f));
						}
					}

					if (ver_cur == -1) {
						ver_cur = 1;
					}
					SetButtonMaterial(0, -1);
				}
				break;
			case 5: //Left_a
				// In a race, A only clicks while the pause, help or result window is up; otherwise
				// it releases fire, which key 6 sets.
				if (cur_state == "game") {
					if (pause.activeSelf || popup_jb_msg.activeSelf || completed) {
						if (cur_sjb != null) {
							StartCoroutine(ClickButton(cur_sjb.name));
						}
					}else {
						now_fire = false;
					}
				}else if (cur_sjb != null) {
					StartCoroutine(ClickButton(cur_sjb.name));
				}
				break;
			case 6: //Right_a
				if (cur_state == "game") {
					now_fire = true;
				}
				break;
			case 7: //Right_z
				if (cur_state == "game") {
					now_pedal = true;
				}
				break;
			case 8: //Right_z-stop
				if (cur_state == "game") {
					now_pedal = false;
				}
				break;
			case 9: //Right_x
				if (cur_state == "game") {
					now_nitro = true;
				}
				break;
			case 10: //Right_x-stop
				if (cur_state == "game") {
					now_nitro = false;
				}
				break;
			case 11: //Right_left
				if (cur_state == "game") {
					csteer = -1;
				}
				break;
			case 12: //Right_start
				if (cur_state == "game") {
					ShowPauseMenu();
				}
				break;
			case 13: //Right_left-stop
				if (cur_state == "game") {
					csteer = 0;
				}
				break;
			case 14: //Right_right
				if (cur_state == "game") {
					csteer = 1;
				}
				break;
			case 15: //Right_back
				// Back is ignored while a modal window from the blocked list is open; in a race it
				// pauses the game and shows the help popup with its single OK button.
				if (windowsWhereDontShowJbHelp.Any(p => p.activeSelf)) {
					break;
				}
				if (cur_state == "game") {
					hor_cur = -1;
					ver_cur = -1;
					ClearJLvls();
					jblvl1.Add(all_jb[59]);
					max_lvl = 1;
					SelectFirstJB(0, 1);
					tutorialImg.mainTexture = tutorial_imgs[0];
					Joystick.ShowJbHelp(popup_jb_msg);
					PauseGame();
				}else {
					ToNextMenu(popup_jb_msg);
				}
			break;
		}
	}

	
	/// <summary>
	/// Wraps text to max_size world units by adding one word at a time and measuring the renderer's
	/// width; when a word makes it too wide, that word moves to a new line. "^" becomes a line
	/// break only on lines where a wrap happened; empty or null text clears the mesh.
	/// </summary>
	public void SetText( TextMesh textMesh, string text, int max_size, bool isTut ) {
		if (string.IsNullOrEmpty(text)) {
			textMesh.text = string.Empty;
			return;
		}

		string[] strSplit = text.Split(" "[0]);
		string resultStr = string.Empty;

		for (int i = 0; i < strSplit.Length; i++) {
			string cSplitStr = strSplit[i].Trim();

			if (i == 0) {
				resultStr = strSplit[0];
				textMesh.text = resultStr;
			}

			if (i > 0) {
				resultStr = resultStr + " " + cSplitStr;
				textMesh.text = resultStr;
			}

			float rendW = textMesh.renderer.bounds.size.x;

			if (rendW > max_size) {
				resultStr = resultStr.Substring(0, resultStr.Length - cSplitStr.Length);
				resultStr = resultStr + "\n" + cSplitStr;
				resultStr = resultStr.Replace("^", "\n");
				textMesh.text = resultStr;
			}
		}
		
		// Tutorial text also shows its background, with the gamepad image hidden when no pad is
		// connected.
		if (isTut) {
			tutorial_bg.SetActive(true);
			if(!hasJoystick) tutorialObj.SetActive(false);
		}
	}

	/// <summary>
	/// A missing key returns the literal "error", so it shows on screen instead of throwing.
	/// </summary>
	public string DoTranslate( string _key ) {
		if (Translate.words.ContainsKey(_key)) {
			return Translate.words[_key];
		}else {
			return "error";
		}
	}

	public string DoTranslateWrap( string _key ) {
		if (Translate.words.ContainsKey(_key)) {
			return Translate.words[_key].Replace("^", "\n");
		}else {
			return "error";
		}
	}

	public string DoTranslateAchievs( string _key, int ach_id ) {
		if (Translate.words.ContainsKey(_key)) {
			return Translate.words[_key].Replace("[x]", achievements_max_points[ach_id].ToString());
		}else {
			return "error";
		}
	}

	/// <summary>
	/// Without Gamesure the index is shifted into donate_table: 0 reads index 1 (5000), 1 reads 2
	/// (12000), 2 skips index 3 and reads 5 (120000), and 3 reads 4.
	/// </summary>
	public string DoTranslateDonate( string _key, int don_id ) {
		if (Translate.words.ContainsKey(_key)) {
			string res;
			if( Assets.Scripts.GSsdk.GsSdk.IsAvailable() ){
				res = Translate.words[_key].Replace("[x]", Assets.Scripts.GSsdk.GsSdk.gs_donate_table[don_id].ToString());
			}else {
				don_id++;
				if (don_id == 3) {
					don_id = 5;
				}
				res = Translate.words[_key].Replace("[x]", donate_table[don_id].ToString());
			}
			return res;
		}else {
			return "error";
		}
	}

	/// <summary>
	/// Returns the litres, a space, then the text with [x] replaced by the price; 10 litres at the
	/// level-3 rate of 50 gives "10 " followed by the text with 500.
	/// </summary>
	public string DoTranslateFuel( string _key, int fuel_id ) {
		if (Translate.words.ContainsKey(_key)) {
			string str_one = fuel_buy_table[fuel_id].ToString();
			string str_two = Translate.words[_key].Replace("[x]", ((fuel_buy_table[fuel_id] * FuelCostPerLiter()).ToString()));
			return (str_one + " " + str_two);
		}else {
			return "error";
		}
	}

	/// <summary>
	/// 0 points gives the grey star, more than column 2 gold, more than column 1 silver, anything
	/// else blue. For level 4, 3700 points is silver (above 3600, not above 3800) and exactly 3600
	/// is blue.
	/// </summary>
	public void SetStars( int _points, int lvl_id, Renderer ren ) {
		if (_points == 0) {
			ren.material.mainTexture = select_tracks_stars[0];
		}else if (_points > tracks_points[lvl_id, 2]) {
			ren.material.mainTexture = select_tracks_stars[3];
		}else if (_points > tracks_points[lvl_id, 1]) {
			ren.material.mainTexture = select_tracks_stars[2];
		}else {
			ren.material.mainTexture = select_tracks_stars[1];
		}
	}

	/// <summary>
	/// The tank size in hundredths of a litre, from the highest level with a score; 40000 is 400
	/// litres once level 7 is passed.
	/// </summary>
	public int MaxFuelForCurrentLevel() {
		if (PlayerPrefs.GetInt("Level7") != 0) {
			return 40000;
		}else if (PlayerPrefs.GetInt("Level6") != 0) {
			return 30000;
		}else if (PlayerPrefs.GetInt("Level5") != 0) {
			return 30000;
		}else if (PlayerPrefs.GetInt("Level4") != 0) {
			return 20000;
		}else if (PlayerPrefs.GetInt("Level3") != 0) {
			return 20000;
		}else {
			return 27000;
		}
	}

	/// <summary>
	/// Credits per litre, from the highest level with a score: 50 up to level 3, 75 at level 4, 150
	/// from level 5.
	/// </summary>
	private int FuelCostPerLiter() {
		if (PlayerPrefs.GetInt("Level7") != 0) {
			return 150;
		}else if (PlayerPrefs.GetInt("Level6") != 0) {
			return 150;
		}else if (PlayerPrefs.GetInt("Level5") != 0) {
			return 150;
		}else if (PlayerPrefs.GetInt("Level4") != 0) {
			return 75;
		}else if (PlayerPrefs.GetInt("Level3") != 0) {
			return 50;
		}else {
			return 50;
		}
	}

	/// <summary>
	/// Shows the time left until the next per-minute refill from the seconds part of the elapsed
	/// time: 42 s since the last refill shows "0:18", exactly 0 shows "1:00", and more than a
	/// minute blanks the label until CheckFuelForRefresh moves fuel_time.
	/// </summary>
	void DrawFuelTimerEverySecond() {
		if (PlayerPrefs.GetInt("global_fuel") < MaxFuelForCurrentLevel()) {
			string lastTime = PlayerPrefs.GetString("fuel_time", DateTime.Now.ToString());
			DateTime lastDateTime;
			if (DateTime.TryParse(lastTime, out lastDateTime)) {
				var checkTimeSpan = DateTime.Now - lastDateTime;
				if (TimeSpan.Compare(checkTimeSpan, new TimeSpan(0, 1, 0)) <= 0) {
					if (checkTimeSpan.Seconds == 0) {
						fuel_timer.text = string.Format("1:00");
					}else {
						fuel_timer.text = string.Format("{0}:{1:00}", 0, (60 - checkTimeSpan.Seconds));
					}
				}else {
					fuel_timer.text = string.Empty;
				}
			}
		}
	}

	void StartTimer() {
		fuel_timer_final = 0;
	}

	/// <summary>
	/// Runs on both pause and resume, so fuel earned while the app was in the background is added
	/// on return.
	/// </summary>
	void OnApplicationPause( bool pause ) {
		if( DayG ) return;

		CheckFuelForRefresh();
	}

	void StopTimer() {
		fuel_timer_final = fuel_resfresh_every_sec;
		if (fuel_timer != null) {
			fuel_timer.text = string.Empty;
		}
	}

	/// <summary>
	/// Buys value litres for value times FuelCostPerLiter credits and adds value*100 hundredths,
	/// clamped to fuel_max: 10 litres at 75 each costs 750 and adds 1000. A full tank does nothing;
	/// too few credits opens the pre-donate prompt instead.
	/// </summary>
	void IncreaseFuel( int value, bool is_start ) {
		if (PlayerPrefs.GetInt("global_fuel") < fuel_max) {
			if (JCar.credits >= value * FuelCostPerLiter()) {
				int fuel_after_buy = Mathf.Clamp(PlayerPrefs.GetInt("global_fuel") + (value * 100), 0, fuel_max);
				PlayerPrefs.SetInt("global_fuel", fuel_after_buy);
				JCar.credits -= value * FuelCostPerLiter();
				string free_ride = string.Empty;
				if( isFreeRide ) {
					free_ride = "(freeride)";
				}
				// The analytics tier is 1 for one litre, 2 for ten, 3 for any other amount.
				TalriNix.SDK.ForwardClasses.Analytics.Track("Petrol", "Level" + current_level_id + free_ride + "=" + (value == 1 ? 1 : value == 10 ? 2 : 3));
				TalriNix.SDK.ForwardClasses.Analytics.Track("Petrol_time", "Level" + current_level_id + free_ride + "=" + GetCountLevelRide());
				UpgrateCoins();
				if( is_start ){
					StartCoroutine("StartRace");
				}
			}else {
				fuel_low_window.SetActive(false);
				fuel_buy_window.SetActive(false);
				pre_donate_window.SetActive(true);
				invert_hv = false;
				hor_cur = -1;
				ver_cur = -1;
				ClearJLvls();
				jblvl1.Add(all_jb[35]);
				jblvl1.Add(all_jb[36]);
				max_lvl = 1;
				SelectFirstJB(0, 1);
				SetText(tr_pre_donate, DoTranslate("DONATE"), 7, false);
			}
		}
	}

	/// <summary>
	/// Buckets the number of rides on the current track: up to 6 is n1, up to 10 n2, up to 20 n3,
	/// up to 30 n4, more n5.
	/// </summary>
	public string GetCountLevelRide() {
		string level_count_ride = "LevelRides__" + current_level_id;
		int value =  PlayerPrefs.GetInt(level_count_ride, 0);
		if( value <= 6 ) {
			return "n1";
		} else if ( value <= 10 ) {
			return "n2";
		} else if ( value <= 20 ) {
			return "n3";
		} else if ( value <= 30 ) {
			return "n4";
		} else {
			return "n5";
		}
	}
	
	/// <summary>
	/// A race that starts from a full tank also starts the refill timer.
	/// </summary>
	public void DecreaseGlobalFuel( int value ) {
		int fuel_before_race = PlayerPrefs.GetInt("global_fuel");
		if (fuel_before_race >= fuel_max) {
			StartTimer();
		}
		PlayerPrefs.SetInt("global_fuel", Mathf.Clamp(fuel_before_race - value, 0, fuel_max));
	}

	/// <summary>
	/// Adds 50 hundredths for each whole minute since fuel_time, capped at fuel_max: 7 min 40 s
	/// adds 350, or 3.5 litres. fuel_time then moves to now, so the partial minute starts over; a
	/// full tank stores "none".
	/// </summary>
	void CheckFuelForRefresh() {
		fuel_max = MaxFuelForCurrentLevel();
		int last_fuel = PlayerPrefs.GetInt("global_fuel");

		// Player has fuel to refresh?
		if (last_fuel < fuel_max) {
			// "none" marks a full tank, so the first check below the maximum starts the clock now.
			if (PlayerPrefs.GetString("fuel_time", "none") == "none") {
				PlayerPrefs.SetString("fuel_time", DateTime.Now.ToString());
			}
			string lastTime = PlayerPrefs.GetString("fuel_time", DateTime.Now.ToString());//строка, содержащая время с последнего рана. Дефолтного значения не существует, поэтому при неинициализированной переменной возвращается текущее время
			DateTime lastDateTime;
			if (DateTime.TryParse(lastTime, out lastDateTime)) {
				int fuel_reserve = 0;
				var minutesFromLastGame = (int) (DateTime.Now - lastDateTime).TotalMinutes;
				if (minutesFromLastGame > 0) {
					Debug.Log("fuel_time:" + minutesFromLastGame + " " + lastDateTime.ToLongTimeString() + " " + DateTime.Now.ToLongTimeString());
					PlayerPrefs.SetString("fuel_time", DateTime.Now.ToString());
					fuel_reserve = (int) (DateTime.Now - lastDateTime).TotalMinutes * fuel_add_per_min;
					Debug.Log("fuel_time update:" + fuel_reserve);
				}
				if (fuel_reserve > 0) {
					if (Application.isEditor) {
						Debug.Log("fuel_add: " + fuel_reserve);
					}
					if (last_fuel + fuel_reserve < fuel_max) {
						PlayerPrefs.SetInt("global_fuel", last_fuel + fuel_reserve);
					}else {
						PlayerPrefs.SetInt("global_fuel", fuel_max);
					}
					DrawFuelBar();
				}
			}
		}else {
			PlayerPrefs.SetString("fuel_time", "none");
			StopTimer();
		}
	}

	/// <summary>
	/// Sizes the bar to the fraction of the tank filled and, while the fuel window is open, writes
	/// the labels in whole litres and rebuilds the pad row for that window.
	/// </summary>
	public void DrawFuelBar() {
		if ((fuel_bar_line == null) || (fuel_buy_window == null) || (fuel_buy_block_bottom == null) || (fuel_global_label == null) || (fuel_car_label == null)) {
			Debug.LogWarning("DrawFuelBar : Something went wrong!!");
			return;
		}
		// LEVEL DEPENDED
		fuel_max = MaxFuelForCurrentLevel(); // Max fuel count, depends on max pass level
        
		int fuel_now = PlayerPrefs.GetInt("global_fuel");
		float lx = Mathf.Clamp((float) fuel_now / fuel_max, 0.0f, 1.0f);
		fuel_bar_line.localScale = new Vector3(lx, 1.0f, 1.0f);
		if (fuel_buy_window.activeSelf) { // Panel with "ADD" buttons
			// Both numbers are in whole litres: 12345 of 27000 shows "123 / 270".
			fuel_global_label.text = Mathf.Clamp(fuel_now / 100, 0, fuel_max / 100) + " / " + (fuel_max / 100);
			fuel_car_label.text = (int) (JCar.fuel / 100.0f) + string.Empty;
			if (fuel_now < fuel_max) {
				fuel_buy_block_bottom.SetActive(true);
			}else {
				fuel_buy_block_bottom.SetActive(false);
			}

			if (hasJoystick) {
				invert_hv = true;
				hor_cur = -1;
				ver_cur = -1;
				ClearJLvls();
				if (fuel_buy_block_bottom.activeSelf) {
					jblvl1.Add(all_jb[73]);
					jblvl1.Add(all_jb[72]);
					jblvl1.Add(all_jb[71]);
				}
				jblvl1.Add(all_jb[70]);
				max_lvl = 1;
				SelectFirstJB(0, 1);
			}
		}
	}

	/// <summary>
	/// Writes each track's score and stars, totals levels 3 upward, and shows the lock on track i+1
	/// while track i has no score; lock 3 is always hidden, and free ride hides locks 3 to 5.
	/// </summary>
	void RefreshSelectTrack() {
		int cSum = 0;
		for (int i = 2; i < select_tracks_money.Length; i++) {
			int current = PlayerPrefs.GetInt("Level" + i);
			if (i != 2) {
				select_tracks_money[i].text = string.Empty + current;
				cSum += current;
			}
			SetStars(current, i, select_tracks_stars_go[i]);

			select_tracks_locks[3].SetActive(false);
			if (i < 7) {
				if (current == 0) {
					select_tracks_locks[i + 1].SetActive(true);
				}else {
					select_tracks_locks[i + 1].SetActive(false);
				}
			}
		}
		select_grand_total.text = DoTranslate("GRAND_TOTAL") + ": " + cSum;

		if (isFreeRide) {
			select_tracks_locks[3].SetActive(false);
			select_tracks_locks[4].SetActive(false);
			select_tracks_locks[5].SetActive(false);
		}
	}

	public void UpdateAudioButtons() {
		if (isSound) {
			p_text_sound.text = DoTranslate("SOUND_ON");
		}else {
			p_text_sound.text = DoTranslate("SOUND_OFF");
		}

		if (isMusic) {
			p_text_music.text = DoTranslate("MUSIC_ON");
		}else {
			p_text_music.text = DoTranslate("MUSIC_OFF");
		}
	}
	/// <summary>
	/// Compares the saved zombie kills (ach_1) with each threshold in order and returns the first
	/// rank reached, or an empty string when none is.
	/// </summary>
	public string GetRank () {
		for (int i = 0; i < stats_rank_points.Length; i++) {
			if (PlayerPrefs.GetInt("ach_1") >= stats_rank_points[i]) {
				return DoTranslate("RANK_" + (5 - i));
			}
		}
		return string.Empty;
	}
	/// <summary>
	/// For ach_1 to ach_5, writes the count and progress, tints reached ones and updates
	/// achievements_status; ach_1 also refreshes the rank text.
	/// </summary>
	public void UpdateAchievements() {
		for (int i = 1; i < achievements_max_points.Length; i++) {
			int mat = PlayerPrefs.GetInt("ach_" + i);
			if (i == 1) {
				stats_rank.text = GetRank();
			}
			stats_text[i].text = mat.ToString();
			if (mat >= achievements_max_points[i]) {
				achievements_text[i].text = achievements_max_points[i] + "/" + achievements_max_points[i];
				achievements_mat[i].material.color = ach_complete;
				achievements_status[i] = true;
			}else {
				achievements_text[i].text = mat + "/" + achievements_max_points[i];
				achievements_mat[i].material.color = ach_normal;
				achievements_status[i] = false;
			}
		}
	}

	/// <summary>
	/// At either end of the list the other arrow's button becomes the only one in pad row 2.
	/// </summary>
	public void UpdateRating() {
		rating_scroll = Mathf.Clamp(rating_scroll, 1, 90);
		rating_title.text = DoTranslate("RATING_" + rating_current);
		if (rating_current == 0) {
			jblvl2.Clear();
			jblvl2.Add(all_jb[62]);
			rating_left.SetActive(false);
		}else {
			rating_left.SetActive(true);
		}
		if (rating_current == rating_max) {
			jblvl2.Clear();
			jblvl2.Add(all_jb[61]);
			rating_right.SetActive(false);
		}else {
			rating_right.SetActive(true);
		}
	}

	void OnGUI() {}

	/// <summary>
	/// Runs each frame in this order: Escape, queued Synapsy products, the NeedUpdate refresh, iOS
	/// fuel, the loading countdown, touch or mouse input, then the gamepad state, the SDK touch
	/// lock and the payment job.
	/// </summary>
	void Update() {


		//Handle Android Escape button
		if (Input.GetKeyDown(KeyCode.Escape)){
			if(!JCar.isShowAchive && !Menu.blockEscape) {
				PressButton();				
			}
		}
		

		float currentTime = Time.realtimeSinceStartup;
		TimeAtLastFrame = currentTime;

		// Products queued by BuyChallBack are granted here on the main thread while the lock is
		// held, then the queue is cleared.
		if( Menu.SynapsyUpdate ) {
			lock (Menu.SynapsyLock) {
				foreach( var prod in Menu.SynapsyProducts ){
					Addcoins(prod);
					Menu.NeedUpdate = true;
					Menu.SynapsyUpdate = false;
				}

				Menu.SynapsyProducts.Clear();
			}
		}
        
		// Purchase callbacks only set flags; the refresh happens here once per frame: level unlock
		// with a full tank, open-everything, the ads key, the layout, coins or the whole shop,
		// then the store buttons.
		if (Menu.NeedUpdate) {
			if( Menu.NeedUnblockNextLevel ){
				UnblockNextLevel();
				RefreshSelectTrack();
				// A bought level also fills the tank to the fuel_max from the last fuel refresh.
				PlayerPrefs.SetInt("global_fuel", fuel_max);
				DrawFuelBar();
				Menu.NeedUnblockNextLevel = false;
			}
			if (PlayerPrefs.GetInt("open_all") == 666) {
				DonateOpenAll();
			}
			Banners.other_key = PlayerPrefs.GetInt("other_key");
			if ((Banners.other_key == 3290) || (Banners.other_key == 329)) {
				Debug.Log("NeedUpdate Key was found");
				isAdv = false;
				Banners.other_key = 329;
			}else {
				isAdv = true;
			}
			AdvCheck();
			if (CoinsOnly) {
				UpgrateCoins();
				CoinsOnly = false;
			}else {
				UpgradeShop();
			}
			UpdateDonateButtons();
			Menu.NeedUpdate = false;
		}
		if (is_iOS && (Banners.gameState == Banners.state.garage)) {
			DrawFuelTimerEverySecond();
			CheckFuelForRefresh();
		}
		DrawTimer();
		// A tap is a press and a release on the same collider. A touch that moves more than 25
		// pixels from where it began cancels the tap, and any Moved phase returns from Update,
		// skipping the rest of it for that frame.
		if (!isBlockMenuTouch) {
			if (isTouch) {
				if (isNullClick) {
					if (Input.touchCount > 0) {
						Touch touch = Input.GetTouch(0);

						if (touch.phase == TouchPhase.Moved){
							if (last_collider != null && began_tap_pos != Vector2.zero 
								&& Vector2.Distance(began_tap_pos, touch.position) > 25f
								){
								last_collider = null;
								began_tap_pos = Vector2.zero;
							}
							return;
						}

						if (isNullClick) {
							// The ray from the touch point reaches 40 units and only hits
							// raycastLayers.
							if (Physics.Raycast(gameObject.camera.ScreenPointToRay(touch.position), out hit, 40, raycastLayers.value)) {
								if (touch.phase == TouchPhase.Began){
									last_collider = hit.collider;
									began_tap_pos = touch.position;
								}else if (touch.phase == TouchPhase.Ended) {
									if( last_collider == hit.collider ){
										last_collider = null;
										PreClick(hit.collider.gameObject);
									}
								}
							}
						}
					}
				}
			}else {
				if (isNullClick) {
					if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)) {
						if (Physics.Raycast(gameObject.camera.ScreenPointToRay(Input.mousePosition), out hit, 40, raycastLayers.value)) {
							if( Input.GetMouseButtonDown(0) ) { last_collider = hit.collider; }
							else {
								if( Input.GetMouseButtonUp(0) ) {
									// same object
									if( last_collider == hit.collider ) { PreClick(hit.collider.gameObject); }
								}
							}
						}
					}
				}
			}
		}

		Joystick.UpdatingJbCursor(hasJoystick, jb_cursor, cur_sjb, cur_jb_color);

		HiglightButtonWhenJoystickWasReconnected();
		PausGameWhenJoystickWasDisconnected();
		isBlockMenuTouch = TalriNix.SDK.ForwardClasses.Core.TouchLocked();

		if (gsPaymentThread != null && gsPaymentThread.Update()) {
			gsPaymentThread = null;
		}
	}

	/// <summary>
	/// Forced because hasJoystick is still false at this point; PausGameWhenJoystickWasDisconnected
	/// only updates it on the next call.
	/// </summary>
	void HiglightButtonWhenJoystickWasReconnected() {
		var curHasJoy = Joystick.Detect();
		if (!hasJoystick && curHasJoy) {
			SelectFirstJB(Mathf.Max(hor_cur, 0), Mathf.Max(ver_cur, 1), true);
		}
	}

	/// <summary>
	/// Escape, in priority order: closes the pad help popup; in a race toggles pause, leaves the
	/// lock screen or returns from the result window; on the main menu asks to exit; on deeper
	/// windows goes back one step; otherwise closes the share window.
	/// </summary>
	void PressButton() {
		if ((popup_jb_msg != null) && (popup_jb_msg.activeSelf)) {
			StartCoroutine(ClickButton("jhelp_ok"));
			return;
		}

		if (Application.loadedLevel > 2) {
			if (!isLockScreen && !complete.activeSelf) {
				if (!JCar.is_pause) {
					ShowPauseMenu();
				}else {
					PauseContinue();
				}
			}else if (isLockScreen) {
				GoToText();
			}else if (complete.activeSelf && button_to_garage.activeSelf) { // После победы
				if( hasJoystick ) {
					JBReturnToGarage();
					SelectFirstJB(2, 1);
				}
				DayGarage(); // Garage button click
			}
		} else if (main_menu.activeSelf && menu_level == 0) {
			Banners.gameState = Banners.state.exitMenu;
			ToNextMenu(exit_window);
		}else if ((menu_level != 0) && (Application.loadedLevel < 3) && !tutorial_garage.activeSelf && !share_window.activeSelf) {
			if (!upgrades.activeSelf && !unblock_level.activeSelf) {
				Banners.gameState = Banners.state.menu;
				ToNextMenu(main_menu);
			}else if (donate_window.activeSelf || confirm_window.activeSelf || select_car_skin.activeSelf || pre_donate_window.activeSelf || fuel_low_window.activeSelf || fuel_buy_window.activeSelf) {
				upgrades.SetActive(true);
				donate_window.SetActive(false);
				pre_donate_window.SetActive(false);
				confirm_window.SetActive(false);
				select_car_skin.SetActive(false);
				fuel_low_window.SetActive(false);
				fuel_buy_window.SetActive(false);
				UpgradeShop();
				if (hasJoystick) {
					invert_hv = false;
					JBReturnToGarage();
					SelectFirstJB(fh_cur, fv_cur);
				}
			}else {
				Banners.gameState = Banners.state.selectLevel;
				ToNextMenu(select_track);
			}
		}else if( share_window.activeSelf ){
			share_window.SetActive(false);
		}
	}
	#region Amazon
	/// <summary>
	/// Drives Amazon achievements and leaderboards across physics steps once a request is raised:
	/// initialise the client, then request achievements, then, when both are ready, upload progress
	/// or submit scores and show the overlay if asked. Without a dashboard request, initialisation
	/// is retried AmazonLoadTryCount times before giving up.
	/// </summary>
	void FixedUpdate() {
		if (!LoadAmazonAch && !LoadAmazonRait) {
			if (LoadingAmazon.activeSelf) LoadingAmazon.SetActive(false);
			return;
		}

		if (AGSClient.IsServiceReady()) {
			GameCircleCMP.InitializeRun = false;
		}

		if (AGSClient.IsServiceReady() && GameCircleCMP.RequestedAchievements) {
			bool ach_disp = LoadAmazonAch;
			LoadAmazonAch = false;
			LoadAmazonRait = false;
			LoadingAmazon.SetActive(false);
			if (ach_disp) {
				UploadAmazonAchievement();
				GameCircleCMP.RequestedAchievements = false;
				GameCircleCMP.RequestAchievementsRun = false;
				if (IsDashboard) {
					AGSAchievementsClient.ShowAchievementsOverlay();
				}
			}else {
				AGSLeaderboardsClient.SubmitScore("scores", PlayerPrefs.GetInt("Level3") + PlayerPrefs.GetInt("Level4") + PlayerPrefs.GetInt("Level5") + PlayerPrefs.GetInt("Level6") + PlayerPrefs.GetInt("Level7"));
				AGSLeaderboardsClient.SubmitScore("zombies", PlayerPrefs.GetInt("ach_1"));
				if (IsDashboard) {
					AGSLeaderboardsClient.ShowLeaderboardsOverlay();
				}
			}
		}else if (GameCircleCMP.InitializeRun || GameCircleCMP.RequestAchievementsRun) {
			if (IsDashboard) {
				if (!LoadingAmazon.activeSelf) LoadingAmazon.SetActive(true);
				delay++;
				// Adds a dot every 21 physics steps; four dots are removed, so the label cycles
				// through up to three dots.
				if (delay > 20) {
					LoadingAmazon.SetActive(true);
					LoadingText = LoadingText + ".";
					LoadingText = LoadingText.Replace("....", string.Empty);
					LoadingAmazonTextMesh.text = LoadingText;
					delay = 0;
				}
			}else {
				if (LoadingAmazon.activeSelf) LoadingAmazon.SetActive(false);
			}
		}else if (!GameCircleCMP.InitializeRun && !AGSClient.IsServiceReady()) {
			if (!IsDashboard) {
				if (AmazonLoadTryCount > 0) {
					AmazonLoadTryCount--;
				}else {
					LoadAmazonAch = false;
					LoadAmazonRait = false;
					return;
				}
			}
			Debug.Log("AGSClient.Init");
			GameCircleCMP.InitializeRun = true;
			AGSClient.Init(true,true, false);
		}else if (!GameCircleCMP.RequestAchievementsRun && !GameCircleCMP.RequestedAchievements) {
			Debug.Log("AGSAchievementsClient.RequestAchievements");
			GameCircleCMP.RequestAchievementsRun = true;
			AGSAchievementsClient.RequestAchievements();
		}
	}

    /// <summary>
    /// Sends each achievement as a percentage, round(count*100/target), capped at 100: 150 kills of
    /// 300 is 50. When the server already holds a higher value, that value is saved into the local
    /// ach_ key and sent.
    /// </summary>
    public static void UploadAmazonAchievement()//загрузка значений из BD to Amazon achs
    {
        if (AGSClient.IsServiceReady() && GameCircleCMP.RequestedAchievements)
        {
            for (int i = 1; i < achievements_max_points.Length; i++) {
                float cur_ach_progress = PlayerPrefs.GetInt("ach_" + i);
                float new_ach_progress = Mathf.Round(cur_ach_progress*100 / achievements_max_points[i]);
                if (GameCircleCMP.Achievements[i-1].progress > new_ach_progress ) {
                   PlayerPrefs.SetInt("ach_"+i, (int) Mathf.Round(GameCircleCMP.Achievements[i-1].progress));
                   new_ach_progress = Mathf.Round(GameCircleCMP.Achievements[i-1].progress);
                //Обновить изменённый показатель
                }
                
                if(new_ach_progress > 100) new_ach_progress = 100;
				
				AGSAchievementsClient.UpdateAchievementProgress(AmazonAchievementsId[i], new_ach_progress);
            }
        }
    }
	#endregion Amazon

	/// <summary>
	/// Opens pause only during a race that is not already paused, finished, showing an achievement,
	/// on the loading screen or blocked; with a pad, the four pause buttons stacked vertically
	/// become row 1.
	/// </summary>
	public void ShowPauseMenu() {
		if( DayG ) return;
		TalriNix.SDK.Components.CoreCmp.SDKDraw = true;
		if (!blockEscape && !bg_to_next.activeInHierarchy && !JCar.is_pause && !complete.activeSelf && !final_window.activeSelf && Application.loadedLevel > 2 && !JCar.isShowAchive) {
			Banners.gameState = Banners.state.window;
			if (CurCollider != null) {
				CurCollider.gameObject.renderer.material.color = GamepadGuiColor;
				CurCollider = null;
			}

			TalriNix.SDK.ForwardClasses.Analytics.Track("VisitingScreenPause", null);

			JCar.is_pause = true;
			if (pause != null) {
				PauseGame();
				UpdateAudioButtons();
				pause.SetActive(true);

				//handle hasJoystick
				if (hasJoystick) {
					invert_hv = true;

					hor_cur = -1;
					ver_cur = -1;
					ClearJLvls();
					jblvl1.Add(all_jb[46]);
					jblvl1.Add(all_jb[47]);
					jblvl1.Add(all_jb[48]);
					jblvl1.Add(all_jb[49]);
					max_lvl = 1;
					SelectFirstJB(0, 1);
				}
			}
		}
	}

	/// <summary>
	/// Freezes the game with a 0 time scale, keeps fixedDeltaTime at 0.03, and mutes everything
	/// through the global listener volume.
	/// </summary>
	private void PauseGame() {
		Debug.Log("Menu Pause()");
		if( !JCar.is_pause ) JCar.is_pause = true;
		last_timescale = Time.timeScale;
		Time.fixedDeltaTime = 0.03F;
		Time.timeScale = 0.0F;
		AudioListener.volume = 0.0F;
		if (SoundScript.RaceMusic.isPlaying && !isFade) {
			SoundScript.RaceMusic.Pause();
		}
	}

	/// <summary>
	/// Resumes the race: sound back on, time scale restored, the car's engine sound and race music
	/// started or paused to match the settings. Touch input stays blocked until Update reads the
	/// SDK's touch lock again.
	/// </summary>
	public void PauseContinue() {
		TalriNix.SDK.Components.CoreCmp.SDKDraw = false;
		Banners.gameState = Banners.state.game;
		JCar.is_pause = false;
		Menu.isBlockMenuTouch = true;
		pause.SetActive(false);
		AudioListener.volume = 1.0F;
		if (last_timescale < 1.0F && JCar.current_tutorial_step != 5) {
			Time.timeScale = 0.0F;
		}else {
			Time.timeScale = 1.0F;
		}

		if (!isSound) {
			instance_car.audio.Pause();
		}else {
			if (!instance_car.audio.isPlaying) {
				instance_car.audio.Play();
			}
		}

		if (isMusic) {
			if (!SoundScript.RaceMusic.isPlaying) {
				if (!isFade) {
					StartCoroutine(FadeAudio(SoundScript.RaceMusic, fadeTime, Fade.In));
				}
			}
		}else {
			if (isMusic == false) {
				SoundScript.RaceMusic.Pause();
			}
		}
	}

	/// <summary>
	/// Clears the shop, the pad rows and the race inputs, shows the loading screen, destroys the
	/// previous car, counts the ride for analytics and loads the track scene; OnLevelWasLoaded then
	/// spawns the chosen car.
	/// </summary>
	IEnumerator StartRace() {
		upgrades.SetActive(false);
		confirm_window.SetActive(false);
		fuel_low_window.SetActive(false);
		jb_cursor.SetActiveF(false);
		ClearJLvls();
		completed = false;
		now_fire = false;
		now_pedal = false;
		now_nitro = false;
		if (cur_sjb != null) {
			cur_sjb.renderer.material.color = cur_jb_color;
			cur_sjb = null;
		}
		cur_state = "game";
		main_menu_bg.SetActive(true);
		main_menu_loading.SetActive(true);
		bg_to_next.SetActive(false);
		timer_loading.text = string.Empty;
		timer_loading1.text = string.Empty;
		Time.timeScale = 1.0f;
		isLockScreen = false;
		Destroy(Menu.instance_car);
		// Yields one frame so the destroyed car is gone before the new scene loads.
		yield return new WaitForSeconds(0.0f);
		Banners.gameState = Banners.state.game;
		// if was ride then + 1
		string level_count_ride = "LevelRides__" + current_level_id;
		PlayerPrefs.SetInt(level_count_ride, PlayerPrefs.GetInt(level_count_ride, 0) + 1);
		TalriNix.SDK.ForwardClasses.Analytics.Track("Level" + current_level_id + "_start", null);
		if( isFreeRide ) {
			TalriNix.SDK.ForwardClasses.Analytics.Track("free_ride", "Level" + current_level_id + "=" + GetCountLevelRide());
		}
        
		Application.LoadLevel(Menu.current_level_id);
        
	}

	/// <summary>
	/// Goes to the garage scene, or calls OnLoadGarage directly when it is already loaded, since
	/// OnLevelWasLoaded does not fire then. The pad rows built here can be replaced by
	/// UpgradeShop's own rebuild.
	/// </summary>
	void OpenGarage() {
		first_ogar = true;
		Banners.gameState = Banners.state.garage;
		if (Application.loadedLevel != 2) {
			Application.LoadLevel(2);
		}else {
			OnLoadGarage();
		}
		hor_cur = -1;
		ver_cur = -1;
		ClearJLvls();
		jb_cursor.SetActiveF(false);

		if ((fuel_panel != null) && fuel_panel.activeSelf) {
			jblvl0.Add(all_jb[77]);
		}

		jblvl1.Add(all_jb[23]);
		jblvl1.Add(all_jb[24]);
		if (!buy_skin_button.activeSelf) {
			jblvl1.Add(all_jb[25]);
		}
		jblvl1.Add(all_jb[26]);
		jblvl1.Add(all_jb[27]);

		jblvl2.Add(all_jb[28]);
		if (left_arrow.activeSelf) {
			jblvl2.Add(left_arrow);
		}
		if (buy_car_button.activeSelf) {
			jblvl2.Add(buy_car_button);
		}
		if (right_arrow.activeSelf) {
			jblvl2.Add(all_jb[30]);
		}
		jblvl2.Add(all_jb[31]);

		jblvl3.Add(all_jb[32]);
		Joystick.AddJbButtonToCollection(jblvl3, all_jb[33]);
		jblvl3.Add(all_jb[34]);
		last_window = upgrades;
		max_lvl = 3;
	}

	/// <summary>
	/// Sets up the garage after a load: unfreezes time and sound, then shows either the shop for
	/// the current car or track select when isLoadSelectLevel was set.
	/// </summary>
	void OnLoadGarage() {
		if (needLanlazoSplash) {
			LanlazoSplash.SetActive(true);
			needLanlazoSplash = false;
		}
		if (isThisTutorial) {
			isThisTutorial = false;
		}

		Menu.isBlockMenuTouch = false;
		Time.timeScale = 1.0f;
		AudioListener.volume = 1.0f;
		main_menu_loading.SetActive(false);
		if( !isLoadSelectLevel ){
			gameplay_butons.SetActive(false);
			main_menu.SetActive(false);
			main_menu_bg.SetActive(false);
			select_track.SetActive(false);

			upgrades.SetActive(true);
			UpgradeShop();
		} else {
			Banners.gameState = Banners.state.selectLevel;
			isLoadSelectLevel = false;
			ToNextMenu(select_track);
		}
	}

	/// <summary>
	/// The credit cap grows with progress, each passed level overriding the last: the next car's
	/// price less a margin when the previous car is owned, the price itself when not. Saved Limit,
	/// the overflow from bought coins, is added on top.
	/// </summary>
	public int MaxCoins() {
		int _last_coin = cars_price[1] - 300;
		if (PlayerPrefs.GetInt("Level3") != 0) {
			if (PlayerPrefs.GetInt("Car1.Bought") == 1) {
				_last_coin = cars_price[2] - 1000;
			}else {
				_last_coin = cars_price[1];
			}
		}
		if (PlayerPrefs.GetInt("Level4") != 0) {
			if (PlayerPrefs.GetInt("Car2.Bought") == 1) {
				_last_coin = cars_price[3] - 1500;
			}else {
				_last_coin = cars_price[2];
			}
		}
		if (PlayerPrefs.GetInt("Level5") != 0) {
			if (PlayerPrefs.GetInt("Car3.Bought") == 1) {
				_last_coin = cars_price[4] - 2500;
			}else {
				_last_coin = cars_price[3];
			}
		}
		if (PlayerPrefs.GetInt("Level6") != 0) {
			if (PlayerPrefs.GetInt("Car4.Bought") == 1) {
				_last_coin = cars_price[5];
			}else {
				_last_coin = cars_price[4];
			}
		}
		return (_last_coin + PlayerPrefs.GetInt("Limit"));
	}

	/// <summary>
	/// Caps credits at MaxCoins on non-iOS, then moves pending bought coins into credits and raises
	/// Limit by any overflow so they are not capped away. With a cap of 5000, 4000 credits and 2000
	/// pending, credits become 6000 and Limit rises by 1000.
	/// </summary>
	void UpgrateCoins() {
		if (!is_iOS) {
			max_coins = MaxCoins();
			if (JCar.credits > max_coins) {
				JCar.credits = max_coins;
			}
		}
		if (PlayerPrefs.HasKey("DonateCoinsPref")){
			int coins = PlayerPrefs.GetInt("DonateCoinsPref");
			PlayerPrefs.SetInt("DonateCoinsPref", 0);
			if (coins != 0){

				int offerFlag = 0;

				if (PlayerPrefs.HasKey("Offer")){
					offerFlag = PlayerPrefs.GetInt("Offer");
				}

				if (offerFlag == 0){
					SetOtherKey(329);
				}else {
					PlayerPrefs.SetInt("Offer", 0);
				}

				JCar.credits += coins;
				if (!is_iOS && JCar.credits > MaxCoins()) {
					int prev_sum = PlayerPrefs.GetInt("Limit");
					PlayerPrefs.SetInt("Limit", prev_sum + JCar.credits - MaxCoins());
				}
			}
		}
		PlayerPrefs.SetInt("Coins", JCar.credits);
		your_credits.text = "" + JCar.credits;
		if (!is_iOS) {
			your_credits.text += " / " + max_coins;
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Redraws the garage for current_car_id: arrows, buy and paint buttons, upgrade bars, prices
	/// and icons, a fresh car instance and the pad rows. The state is set to DonateMenu while this
	/// runs and restored before the tutorial check.
	/// </summary>
	void UpgradeShop() {
		var prevGameState = Banners.gameState;
		Banners.gameState = Banners.state.DonateMenu;
		UpgrateCoins();
		up_car_name.text = car_names[current_car_id];
		up_car_cost.text = string.Empty;
		if (current_car_id == 0) {
			left_arrow.SetActive(false);

			jblvl2.Clear();
			jblvl2.Add(all_jb[28]);
			jblvl2.Add(all_jb[30]);
			jblvl2.Add(all_jb[31]);
		}else {
			left_arrow.SetActive(true);

			jblvl2.Clear();
			jblvl2.Add(all_jb[28]);
			jblvl2.Add(all_jb[29]);
			if (current_car_id != prefab_cars.Length - 1) {
				jblvl2.Add(all_jb[30]);
			}
			jblvl2.Add(all_jb[31]);
		}

		if (current_car_id == (prefab_cars.Length - 1)) {
			right_arrow.SetActive(false);
		}else {
			right_arrow.SetActive(true);
		}

		if (current_car_id == 4) {
			harv_hint_module.SetActive(true);
		}else {
			if (harv_hint_module.activeSelf) {
				harv_hint_module.SetActive(false);
			}
		}

		if (current_car_id > -1) {
			if (PlayerPrefs.GetInt("Car" + current_car_id + ".Bought") == 1) {
				buy_car_button.SetActive(false);
				lock_button.SetActive(false);
				// A bought car can race when it wears the default colour or the colour it has paid
				// for; otherwise the skin purchase button replaces the race button.
				if ((PlayerPrefs.GetInt("Car" + current_car_id + ".Color") == 0) ||
				    (PlayerPrefs.GetInt("Car" + current_car_id + ".Color") == PlayerPrefs.GetInt("Car" + current_car_id + ".SkinBought"))) {
					up_go.SetActive(true);
					buy_skin_button.SetActive(false);
					Joystick.RemoveFromJbButtonCollections(jblvl2, all_jb[66]);
				}else {
					up_go.SetActive(false);
					buy_skin_button.SetActive(true);
					jblvl2.Insert(left_arrow.activeSelf ? 2 : 1, all_jb[66]);
					up_car_cost.text = string.Empty + skin_cost;
				}

				up_paint_butt.SetActive(true);
				jblvl1.Clear();
				jblvl1.Add(all_jb[23]);
				jblvl1.Add(all_jb[24]);
				if (!buy_skin_button.activeSelf) {
					jblvl1.Add(all_jb[25]);
				}
				jblvl1.Add(all_jb[26]);
				jblvl1.Add(all_jb[27]);

				if (first_ogar) {
					first_ogar = false;
					SelectFirstJB(2, 1);//DaySelect
				}
			}else {
				up_go.SetActive(false);
				up_paint_butt.SetActive(false);
				buy_skin_button.SetActive(false);
				Joystick.RemoveFromJbButtonCollections(jblvl2, all_jb[66]);

				// A car can be bought once the level with id car+2 has a score; car 0 is always
				// purchasable.
				if ((PlayerPrefs.GetInt("Level" + (current_car_id + 2)) != 0) || (current_car_id == 0)) {
					buy_car_button.SetActive(true);
					jblvl2.Insert(2, all_jb[64]);

					lock_button.SetActive(false);
					up_car_cost.text = string.Empty + cars_price[current_car_id];
				}else {
					buy_car_button.SetActive(false);
					lock_button.SetActive(true);
					up_car_cost.text = string.Empty;
				}


				jblvl1.Clear();
				jblvl1.Add(all_jb[23]);
				jblvl1.Add(all_jb[24]);
				jblvl1.Add(all_jb[27]);
			}
		}

		JCar.engine_lvl = PlayerPrefs.GetInt("Car" + current_car_id + ".Engine");
		JCar.wheels_lvl = PlayerPrefs.GetInt("Car" + current_car_id + ".Wheels");
		JCar.fuel_lvl = PlayerPrefs.GetInt("Car" + current_car_id + ".Fuel");
		JCar.saw_lvl = PlayerPrefs.GetInt("Car" + current_car_id + ".Saw");
		JCar.nitro_lvl = PlayerPrefs.GetInt("Car" + current_car_id + ".Nitro");
		JCar.gun_lvl = PlayerPrefs.GetInt("Car" + current_car_id + ".Gun");

		// The loop runs Length+1 times, so each bar array needs one more entry than its price
		// array, and bar 0 is always lit: engine level 1 lights bars 0 and 1.
		for (int i = 0; i < engine_upgrade.Length + 1; i++) {
			if (i <= JCar.engine_lvl) {
				bar_engine[i].material = bar_a;
			}else {
				bar_engine[i].material = bar_na;
			}
		}

		for (int i = 0; i < wheels_upgrade.Length + 1; i++) {
			if (i <= JCar.wheels_lvl) {
				bar_wheels[i].material = bar_a;
			}else {
				bar_wheels[i].material = bar_na;
			}
		}

		for (int i = 0; i < fuel_upgrade.Length + 1; i++) {
			if (i <= JCar.fuel_lvl) {
				bar_fuel[i].material = bar_a;
			}else {
				bar_fuel[i].material = bar_na;
			}
		}

		if (JCar.saw_lvl == 1) {
			bar_saw.material = bar_a;
		}else {
			bar_saw.material = bar_na;
		}

		// Nitro and gun bars light exactly as many bars as the level: nitro level 2 lights bars 0
		// and 1.
		for (int i = 0; i < nitro_upgrade.Length; i++) {
			if (i <= JCar.nitro_lvl - 1) {
				bar_nitro[i].material = bar_a;
			}else {
				bar_nitro[i].material = bar_na;
			}
		}

		for (int i = 0; i < gun_upgrade.Length; i++) {
			if (i <= JCar.gun_lvl - 1) {
				bar_gun[i].material = bar_a;
			}else {
				bar_gun[i].material = bar_na;
			}
		}

		// Each price is the next level's base cost times the car's multiplier, truncated to int;
		// the label hides at the last level.
		if (JCar.engine_lvl != engine_upgrade.Length) {
			buy_engine.text = string.Empty + (int) (engine_upgrade[JCar.engine_lvl] * mnozh_shop[current_car_id]);
			buy_engine.gameObject.SetActive(true);
		}else {
			buy_engine.gameObject.SetActive(false);
		}

		if (JCar.wheels_lvl != wheels_upgrade.Length) {
			buy_wheels.text = string.Empty + (int) (wheels_upgrade[JCar.wheels_lvl] * mnozh_shop[current_car_id]);
			buy_wheels.gameObject.SetActive(true);
		}else {
			buy_wheels.gameObject.SetActive(false);
		}

		if (JCar.fuel_lvl != fuel_upgrade.Length) {
			buy_fuel.text = string.Empty + (int) (fuel_upgrade[JCar.fuel_lvl] * mnozh_shop[current_car_id]);
			buy_fuel.gameObject.SetActive(true);
		}else {
			buy_fuel.gameObject.SetActive(false);
		}

		if (JCar.saw_lvl != 1) {
			buy_saw.text = string.Empty + (int) (saw_upgrade[JCar.saw_lvl] * mnozh_shop[current_car_id]);
			buy_saw.gameObject.SetActive(true);
		}else {
			buy_saw.gameObject.SetActive(false);
		}

		if (JCar.nitro_lvl != nitro_upgrade.Length) {
			buy_nitro.text = string.Empty + (int) (nitro_upgrade[JCar.nitro_lvl] * mnozh_shop[current_car_id]);
			buy_nitro.gameObject.SetActive(true);
		}else {
			buy_nitro.gameObject.SetActive(false);
		}

		if (JCar.gun_lvl != gun_upgrade.Length) {
			buy_gun.text = string.Empty + (int) (gun_upgrade[JCar.gun_lvl] * mnozh_shop[current_car_id]);
			buy_gun.gameObject.SetActive(true);
		}else {
			buy_gun.gameObject.SetActive(false);
		}

		mat_icon_nitro.material.mainTexture = icons_nitro[current_car_id];
		mat_icon_gun.material.mainTexture = icons_gun[current_car_id];
		mat_icon_otval.material.mainTexture = icons_otval[current_car_id];
		// Wheel icons come in sets of three: cars 2 and 4 use the second set, car 5 the third, the
		// others the first.
		if ((current_car_id == 2) || (current_car_id == 4)) {
			mat_icon_wheels.material.mainTexture = icons_wheels[JCar.wheels_lvl + 3];
		}else if (current_car_id == 5) {
			mat_icon_wheels.material.mainTexture = icons_wheels[JCar.wheels_lvl + 6];
		}else {
			mat_icon_wheels.material.mainTexture = icons_wheels[JCar.wheels_lvl];
		}

		Destroy(instance_projector);
		Destroy(instance_car);
		instance_car = (GameObject) (Instantiate(prefab_cars[current_car_id]));

		Banners.gameState = prevGameState;

		//show first steps in garage
		if (current_car_id == 0) {
			if (PlayerPrefs.GetInt("Car0.Wheels") == 0
			    && (JCar.credits >= wheels_upgrade[0] * mnozh_shop[current_car_id])
			    && (Banners.gameState == Banners.state.garage)
				) {
				donate_window.SetActive(false);
				pre_donate_window.SetActive(false);
				confirm_window.SetActive(false);
				select_car_skin.SetActive(false);
				tutorial_garage.SetActive(true);

				tutorial_garage_item_pos = tutorial_garage_item.transform.localPosition;
				tutorial_garage_item.transform.localPosition = new Vector3(
					tutorial_garage_item.transform.localPosition.x,
					tutorial_garage_item.transform.localPosition.y,
					tutorial_garage_item.transform.localPosition.z - 2);
				SetText(tr_tutorial_garage, DoTranslate("TUTORIAL_GARAGE_1"), 7, false);
				tr_tutorial_garage_2.text = DoTranslate("TUTORIAL_GARAGE_2");
				ver_cur = 2;
				hor_cur = jblvl2.Count - 1;
				if (cur_sjb != null) {
					cur_sjb.renderer.material.color = cur_jb_color;
				}
				if (jblvl2 != null && hor_cur < jblvl2.Count) {
					cur_sjb = jblvl2[hor_cur];
					cur_jb_color = jblvl2[hor_cur].renderer.material.color;
					jblvl2[hor_cur].renderer.material.color = selected_color_light;
					Vector3 trpos = jblvl2[hor_cur].transform.position;
					trpos = new Vector3(trpos.x + 0.85f, trpos.y, trpos.z);
					jb_cursor.SetPosition(trpos);
					if (!jb_cursor.isActive) {
						jb_cursor.SetActiveF(true);
					}
					jb_cursor.ReDraw(jblvl2[hor_cur].transform.localScale.x);

					JoysticController.BlockNavigateButtons(); // Lock left, up, right, down buttons
				}
			}
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Adds a store table's coins, raises Limit by any overflow above MaxCoins and saves the
	/// balance.
	/// </summary>
	public void StartDonate( int don_id ) {
		JCar.credits += donate_table[don_id];
		if (JCar.credits > MaxCoins()) {
			int prev_sum = PlayerPrefs.GetInt("Limit");
			PlayerPrefs.SetInt("Limit", prev_sum + (JCar.credits) - MaxCoins());
		}
		PlayerPrefs.SetInt("Coins", JCar.credits);
		if (!is_iOS) {
			your_credits.text = "" + JCar.credits + " / " + max_coins;
		}else {
			your_credits.text = string.Empty + JCar.credits;
		}
	}

	/// <summary>
	/// Buys every car, sets all parts to engine 2, wheels 2, fuel 3, saw 1, nitro 4 and gun 3, and
	/// gives each unplayed level a score of 1. Update calls it again on every NeedUpdate while
	/// open_all stays 666.
	/// </summary>
	public void DonateOpenAll() {
		for (int i = 0; i < prefab_cars.Length; i++) {
			if (PlayerPrefs.GetInt("Car" + i + ".Bought") != 1) {
				PlayerPrefs.SetInt("Car" + i + ".Bought", 1);
			}
			if (PlayerPrefs.GetInt("Car" + i + ".Bought") != 1) {
				PlayerPrefs.SetInt("Car" + i + ".Color", 1);
			}
			if (PlayerPrefs.GetInt("Car" + i + ".Bought") != 1) {
				PlayerPrefs.SetInt("Car" + i + ".SkinBought", 1);
			}
			PlayerPrefs.SetInt("Car" + i + ".Engine", 2);
			PlayerPrefs.SetInt("Car" + i + ".Wheels", 2);
			PlayerPrefs.SetInt("Car" + i + ".Fuel", 3);
			PlayerPrefs.SetInt("Car" + i + ".Saw", 1);
			PlayerPrefs.SetInt("Car" + i + ".Nitro", 4);
			PlayerPrefs.SetInt("Car" + i + ".Gun", 3);
		}
		if (PlayerPrefs.GetInt("Level3") == 0) {
			PlayerPrefs.SetInt("Level3", 1);
		}
		if (PlayerPrefs.GetInt("Level4") == 0) {
			PlayerPrefs.SetInt("Level4", 1);
		}
		if (PlayerPrefs.GetInt("Level5") == 0) {
			PlayerPrefs.SetInt("Level5", 1);
		}
		if (PlayerPrefs.GetInt("Level6") == 0) {
			PlayerPrefs.SetInt("Level6", 1);
		}
		if (PlayerPrefs.GetInt("Level7") == 0) {
			PlayerPrefs.SetInt("Level7", 1);
		}
		Menu.NeedUpdate = true;
	}

	/// <summary>
	/// Builds a message with the saved kills and rank, in Russian for Russian and Ukrainian
	/// systems, and opens the share page of the chosen network with every value URL-escaped; "rss"
	/// opens the SDK's article view instead.
	/// </summary>
	public void Share( string type_social ) {
		PlayerPrefs.Save();
		string title = "Zombie Derby";
		string url = "https://play.google.com/store/apps/details?id=com.talrinix.game.zombiederby";
		if (is_iOS) {//ios
			url = "i_os_url";
		}
		string image = "http://media.example/images/zombie_derby_logo.jpg";
		string message = "I`ve killed " + PlayerPrefs.GetInt("ach_1") + " zombies in Zombie Derby and gained the " + GetRank() + " rank. Try to beat my score!";
		string lang = Application.systemLanguage.ToString();
		if ((lang == "Russian") || (lang == "Ukrainian")) {
			message = "Я уничтожил " + PlayerPrefs.GetInt("ach_1") + " зомби в игре Zombie Derby и достиг звания " + GetRank() + ". Попробуй побить мой рекорд!";
		}
		if (type_social == "vk") {
			Application.OpenURL("http://vk.com/share.php?url=" + WWW.EscapeURL(url) + "&title=" + WWW.EscapeURL(title) + "&description=" + WWW.EscapeURL(message) + "&image=" + WWW.EscapeURL(image));
		}else {
			if (type_social == "fb") {
				Application.OpenURL("http://www.facebook.com/sharer/sharer.php?u=" + WWW.EscapeURL(url));
			}else {
				if (type_social == "twitter") {
					Application.OpenURL("http://twitter.com/intent/tweet?url=" + WWW.EscapeURL(url) + "&text=" + WWW.EscapeURL(title + " - " + message) + "&related=ZombieDerby");
				}else {
					if (type_social == "rss") {
						TalriNix.SDK.Natives.serverArticleShow(0);
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides the current window and shows next_go, then rebuilds the pad rows by its object name.
	/// The help popup never becomes last_window, so closing it returns to the window behind it.
	/// </summary>
	private void ToNextMenu( GameObject next_go ) {
		last_window.SetActive(false);
		if (next_go != popup_jb_msg) {
			last_window = next_go;
		}

		// Reopening the garage only shows it again, without touching the menu background.
		if (last_window == upgrades && next_go == upgrades) {
			next_go.SetActive(true);
        }else if (next_go != main_menu) {
			gameObject.SetActive(true);
			next_go.SetActive(true);
            if (last_window != upgrades || !popup_jb_msg.activeSelf)
            {
                main_menu_bg.SetActive(true);
            }
			menu_level = 1;
			// Entering track select closes whatever covered it and refreshes the mode, scores,
			// locks and achievement counters.
			if (next_go == select_track) {
				if (unblock_level.activeSelf) {
					unblock_level.SetActive(false);
				}else if (upgrades.activeSelf) {
					upgrades.SetActive(false);
				}
				CheckFreeRide();
				RefreshSelectTrack();
				UpdateAchievements();
			}
		}else {
			gameObject.SetActive(true);
			UpdateMainButtons();
			main_menu_bg.SetActive(true);
		}

		ClearJLvls();
		hor_cur = -1;
		ver_cur = -1;
		jb_cursor.SetActiveF(false);
		jnupdate = false;
		// These cases match window object names, so renaming a window in the scene drops its pad
		// layout.
		switch (next_go.name) {
			case "upgrades_icon": // Return to garage
				JBReturnToGarage();
			break;
			case "main_menu":
				if (ifShowInfo && ifShowOptions) {
					ClearJLvls();
					jblvl1.Add(all_jb[0]);
					jblvl1.Add(all_jb[6]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
					jblvl1.Add(all_jb[9]);
					jblvl1.Add(all_jb[4]);
					jblvl2.Add(all_jb[7]);
					jblvl2.Add(all_jb[8]);
					jblvl2.Add(all_jb[10]);
					Joystick.AddJbButtonToCollection(jblvl2, all_jb[11]);
					jblvl3.Add(all_jb[5]);
					max_lvl = 3;
				}else if (!ifShowInfo && ifShowOptions) {
					ClearJLvls();
					jblvl1.Add(all_jb[0]);
					jblvl1.Add(all_jb[6]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
					jblvl1.Add(all_jb[4]);
					jblvl2.Add(all_jb[7]);
					jblvl2.Add(all_jb[8]);
					jblvl3.Add(all_jb[5]);
					max_lvl = 3;
				}else if (ifShowInfo && !ifShowOptions) {
					ClearJLvls();
					jblvl1.Add(all_jb[0]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
					jblvl1.Add(all_jb[9]);
					jblvl1.Add(all_jb[4]);
					jblvl2.Add(all_jb[10]);
					Joystick.AddJbButtonToCollection(jblvl2, all_jb[11]);
					jblvl3.Add(all_jb[5]);
					max_lvl = 3;
				}else {
					ClearJLvls();
					jblvl1.Add(all_jb[0]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
					Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
					jblvl1.Add(all_jb[4]);
					jblvl2.Add(all_jb[5]);
					max_lvl = 2;
				}
				// The main menu starts the pad on row 2, below the main buttons.
				SelectFirstJB(0, 2);
			break;
			case "select_track":
				JbReturnToSelectMap();
			break;
			case "reset_carier":
				jblvl1.Add(all_jb[12]);
				jblvl1.Add(all_jb[13]);
				max_lvl = 1;
				SelectFirstJB(1, 1);
			break;
			case "rating":
				jblvl1.Add(all_jb[15]);
				max_lvl = 2;
				SelectFirstJB(0, 1);
			break;
			case "credits":
				jblvl1.Add(all_jb[39]);
				max_lvl = 1;
				SelectFirstJB(0, 1);
				break;
            case "jb_help":
                jblvl1.Add(all_jb[59]);
                tutorialImg.mainTexture = tutorial_imgs[0];
                max_lvl = 1;
                SelectFirstJB(0, 1);
                break;
			case "achievements":
				jblvl1.Add(all_jb[14]);
				Joystick.AddJbButtonToCollection(jblvl1, all_jb[50]);
				max_lvl = 1;
				SelectFirstJB(0, 1);
			break;
			case "exit":
				jblvl1.Add(all_jb[68]);
				jblvl1.Add(all_jb[69]);
				max_lvl = 1;
				SelectFirstJB(0, 1);
			break;
		}
	}

	/// <summary>
	/// Flickers the renderer color while the tutorial is running
	/// </summary>
	/// <param name='ren'></param>
	public void Lighting( Renderer ren ) {
		// Pulses between white and red once a second while the tutorial runs.
		if (isThisTutorial) {
			ren.material.color = Color.Lerp(renderer_color_white, renderer_color_red, Mathf.PingPong(Time.realtimeSinceStartup, 1));
			return;
		}
	}

	/// <summary>
	/// In the garage the donate button pulses between white and grey, a full cycle every 2 s.
	/// </summary>
	void LateUpdate() {
		if (Application.loadedLevel == 2) {
			donate_button.material.color = Color.Lerp(renderer_color_white, renderer_color_grey, Mathf.PingPong(Time.realtimeSinceStartup, 1));
		}
		if (tutorial_garage.activeSelf) {
			Lighting(tutorial_garage_item);
		}
	}

	/// <summary>
	/// Objects on layer 24 are ignored. A hit with a renderer is highlighted, makes the click sound
	/// and is dispatched by its object name; ClickButton later restores its colour.
	/// </summary>
	private void PreClick( GameObject click_go ) {
		if (click_go.layer != 24) { //Only GUI
			if (click_go.renderer) {//if it renderer
				last_gui = click_go.renderer;
				color_last = last_gui.material.color;
				last_gui.material.color = selected_color_light;
				PlaySound(SoundScript.BuyClick);
				StartCoroutine(ClickButton(last_gui.name));
			}
		}
	}

    /// <summary>
    /// iOS without Gamesure shows the iOS price lines; otherwise the Android lines show, and with a
    /// pad the store buttons become row 1 after the garage selection is saved in fh_cur and fv_cur.
    /// </summary>
    void ShowDonateWindow()
    {
        if ( is_iOS && !Assets.Scripts.GSsdk.GsSdk.IsAvailable() ){
            donate_lines_android.SetActive(false);
            donate_lines_iOS.SetActive(true);
        }else{
            if (hasJoystick)
            {
            	#region Store in JB mode address
                invert_hv = true;
                fh_cur = hor_cur;
                fv_cur = ver_cur;
                hor_cur = -1;
                ver_cur = -1;
                ClearJLvls();
                jblvl1.Add(all_jb[40]);
                if (!Assets.Scripts.GSsdk.GsSdk.IsAvailable()) {
                	jblvl1.Add(all_jb[41]);
                }
                if (Assets.Scripts.GSsdk.GsSdk.IsAvailable()) {
                	jblvl1.Add(all_jb[67]);
                }
                jblvl1.Add(all_jb[42]);
                jblvl1.Add(all_jb[43]);
                jblvl1.Add(all_jb[44]);
                if ((all_jb[45] != null) && all_jb[45].activeInHierarchy) {
                	jblvl1.Add(all_jb[45]);
                }
            	if (TalriNix.SDK.Properties.Get("Lanlazo", string.Empty) != string.Empty) {
            		jblvl1.Add(all_jb[65]);
				}
                max_lvl = 1;
                // Gives the last highlighted store button its colour back before the new
                // selection.
                Joystick.SetColorForDonate(null, cur_jb_color, true);
                SelectFirstJB(0, 1);
				#endregion
            }
            TalriNix.SDK.Natives.profileIsProductSupported(0);
            donate_lines_android.SetActive(true);
            donate_lines_iOS.SetActive(false);
        }

        donate_window.SetActive(true);
        Banners.gameState = Banners.state.DonateMenu;
    }

	/// <summary>
	/// Leaves the race lock screen for the garage with time running again.
	/// </summary>
	void GoToText() {
		Time.timeScale = 1.0f;
		go_to_next.SetActive(false);
		bg_to_next.SetActive(false);
		timer_loading.text = string.Empty;
		timer_loading1.text = string.Empty;
		isLockScreen = false;
		TalriNix.SDK.ForwardClasses.Analytics.Track("VisitingScreenGarage", null);
		
		Application.LoadLevel(2);
	}

	/// <summary>
	/// Returns from a finished race: stops race music and inputs, shows the loading screen, marks
	/// afterRide so ShowAd may run, and loads the garage, or track select when a new track opened
	/// or the tutorial was played.
	/// </summary>
	void DayGarage() { // Garage button click
		
		TalriNix.SDK.Components.CoreCmp.SDKDraw = true;
		Banners.gameState = Banners.state.garage;
		Banners.other_key = PlayerPrefs.GetInt("other_key");
		if (SoundScript.RaceMusic.isPlaying) {
			SoundScript.RaceMusic.Pause();
		}
		complete.SetActive(false);
		now_pedal = false;
		now_nitro = false;
		now_fire = false;
		gameplay_butons.SetActive(false);
		main_menu_bg.SetActive(true);
		main_menu_loading.SetActive(true);
		if( isOpenNewTrack || isThisTutorial ){
			isOpenNewTrack = false;
			isLoadSelectLevel = true;
		}
		isLockScreen = true;
		go_to_next.SetActive(false);
		bg_to_next.SetActive(false);
		timer_loading.text = string.Empty;
		timer_loading1.text = string.Empty;
		
		TalriNix.SDK.ForwardClasses.Analytics.Track("VisitingScreenGarage", null);
		
		afterRide = true;
		Debug.Log("DayGLoadLevel");
		Application.LoadLevel(2);
	}

	/// <summary>
	/// Only preloads interstitials, and only when banners are on and ads were not bought, for
	/// whichever networks the settings name.
	/// </summary>
	public void LoadAd()
	{
		if (Banners.other_key == 329)
		{
			return;
		}

		if (!PermBanners)
		{
			return;
		}

		if( !SponsorPayPluginMonoBehaviour.ready && TalriNix.SDK.Properties.Get("Fyber", string.Empty) != string.Empty){
			Debug.Log("SP Load AD!");
			SponsorPayPluginMonoBehaviour.PluginInstance.RequestInterstitialAds();
		}

		if( !ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default) && TalriNix.SDK.Properties.Get("CHARTBOOSTID", string.Empty) != string.Empty){
			Debug.Log("CB Load AD!");
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}

	/// <summary>
	/// Acts once per return from a race. The first ad of the session goes through WPresage; later
	/// ones wait ADS_TIMEOUT seconds (420 when unset) since the last and alternate between
	/// Chartboost and the SponsorPay interstitial, falling back to Chartboost when the latter is
	/// not ready. A non-numeric ADS_TIMEOUT makes Convert.ToInt32 throw.
	/// </summary>
	public void ShowAd() {
		if( !afterRide ) return;

		afterRide = false;
		Debug.Log("show AD");
		if (!PermBanners) {
			Debug.Log("Banners Disabled");
			return;
		}else if (Banners.other_key == 329) {
			Debug.Log("Banners was purchased");
			return;
		}
		var adsTimeOut = TalriNix.SDK.Properties.Get("ADS_TIMEOUT", string.Empty);
		var timeOut = 7 * 60; // 420

		if (adsTimeOut != string.Empty){
			timeOut = System.Convert.ToInt32(adsTimeOut);
		}

		if( !oguryShown ) {
			Menu.BannerTime = System.DateTime.Now;
			oguryShown = true;
			WPresage.AdToServe("interstitial", handlerImpl);
			Debug.Log("OGURY AdToServe fin");
		}else {
			int isNow = System.DateTime.Compare(System.DateTime.Now, Menu.BannerTime.AddSeconds(timeOut));
			if ( !Menu.isCheat && isNow < 0) {
				return;
			}
			Menu.BannerTime = System.DateTime.Now;
			Debug.Log("ServerProp : baner shown!");
			BannerSwitcher = !BannerSwitcher;
			if (BannerSwitcher) {
				ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
			}else if (SponsorPayPluginMonoBehaviour.ready) {
				Debug.Log("SP time!");
				SponsorPayPluginMonoBehaviour.PluginInstance.ShowInterstitialAd();
			} else {
				ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
			}
		}
	}


	/// <summary>
	/// Offers to buy the next level only on non-iOS builds whose store supports product 3;
	/// otherwise a locked track does nothing.
	/// </summary>
	void UnblockLevel() {
		if (!is_iOS) {
			if (TalriNix.SDK.Natives.profileIsProductSupported(3)) {
				ClearJLvls();
				jblvl1.Add(all_jb[78]);
				jblvl1.Add(all_jb[79]);
				max_lvl = 1;
				SelectFirstJB(0, 1);
				unblock_level.SetActive(true);
				SetText(tr_unblock_level, DoTranslate("UNBLOCK_LEVEL"), 7, false);
			}
		}
	}

	/// <summary>
	/// A non-zero "Offer" flag is consumed instead of writing the key, so the grant that follows an
	/// offer does not mark ads as bought.
	/// </summary>
	public static void SetOtherKey( int Key ) {
		int isSet = 0;
		if (PlayerPrefs.HasKey("Offer")){
			isSet = PlayerPrefs.GetInt("Offer");
		}
		if (isSet == 0){
			PlayerPrefs.SetInt("other_key", Key);
		}else {
			PlayerPrefs.SetInt("Offer", 0);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns the index of SKU in the comma-separated AMPRDCTS list, or -1: with "a,b,c", "b"
	/// gives 1.
	/// </summary>
	public static int GetId( string SKU ) {
		string prodStr = TalriNix.SDK.Properties.Get("AMPRDCTS", string.Empty);
		string[] splittedSkus = prodStr.Split(',');

		for (int i = 0; i < splittedSkus.Length; ++i) {
			Debug.Log("SpliiedScus[ " + i + " ] = " + splittedSkus[i]);
		}

		int idProd = 0;

		for (; idProd < splittedSkus.Length; ++idProd) {
			if (splittedSkus[idProd] == SKU) {
				break;
			}
		}

		if (idProd < splittedSkus.Length) {
			return idProd;
		}
		return -1;
	}

	/// <summary>
	/// Returns entry ID of the same comma list; an ID past its end throws IndexOutOfRangeException.
	/// </summary>
	public static string GetSku( int ID ) {
		string prodStr = TalriNix.SDK.Natives.stringsGetPropertyStrDef("AMPRDCTS", string.Empty);
		string[] splittedSkus = prodStr.Split(',');
		for (int i = 0; i < splittedSkus.Length; ++i) {
			Debug.Log("SpliiedScus[ " + i + " ] = " + splittedSkus[i]);
		}
		return splittedSkus[ID];
	}

	public static void NewBuyChallBack( string SKU ) {
		int idProd = Menu.GetId(SKU);
		if (idProd == 3 && !Menu.is_iOS) {
			Menu.BuyAll();
		}else {
			Menu.Addcoins(idProd);
		}
		Menu.NeedUpdate = true;
	}


	/// <summary>
	/// Marked as a native callback so the store can call it directly. It acts only when the
	/// IsWildtangent property is non-empty and the purchase is DONE; Synapsy products are queued
	/// for Update, others are granted at once and NeedUpdate refreshes the screen.
	/// </summary>
	[AOT.MonoPInvokeCallback(typeof(TalriNix.SDK.ForwardClasses.ProfileManager.PurchaseStateDelegate))]
	public static void BuyChallBack( int product, TalriNix.SDK.ForwardClasses.ProfileManager.PurchaseStates state, Dictionary<string, string> dict ) {
		Debug.Log("BuyChallBack! (priduct = " + product + " state = " + state + ")");
		if (TalriNix.SDK.Properties.Get("IsWildtangent", string.Empty) == string.Empty){
			return;
		}

		if (state != TalriNix.SDK.ForwardClasses.ProfileManager.PurchaseStates.DONE) {
			return;
		}

		if (IsSynapsy) {
			if (TalriNix.SDK.Properties.Get("SYNPRDCTS", string.Empty) != string.Empty){
				TalriNix.SDK.ForwardClasses.Analytics.Track("iap_ok", "synapsy," + product + "," + SYNAPSY_PRICE[product]);
			}
			lock (Menu.SynapsyLock) {
				Menu.SynapsyProducts.Add(product);
				Menu.SynapsyUpdate = true;
			}
		}else {
			if (product == 3 && !Menu.is_iOS) {
				Menu.BuyAll();
			}else {
				Menu.Addcoins(product);
			}
			Menu.NeedUpdate = true;
		}
	}

	/// <summary>
	/// Adds the product's coins to the pending DonateCoinsPref from the table of the store in use
	/// (Gamesure, iOS or the default store); UpgrateCoins moves them into credits later.
	/// </summary>
	public static void Addcoins( int product ) {
		Debug.Log("Addcoins product = " + product);
		int coins = 0;
		if (PlayerPrefs.HasKey("DonateCoinsPref")){
			coins = PlayerPrefs.GetInt("DonateCoinsPref");
		}
		int _coins = 0;
		if( Assets.Scripts.GSsdk.GsSdk.IsAvailable() ){
			_coins = Assets.Scripts.GSsdk.GsSdk.gs_donate_table[product];
		}else if(is_iOS){
			_coins = ios_donate_table[product];
		}else{ // G-Market
			_coins = donate_table[product];
		}

		coins += _coins;
		PlayerPrefs.SetInt("DonateCoinsPref", coins);
		int isSet = 0;
		if (PlayerPrefs.HasKey("Offer")){
			isSet = PlayerPrefs.GetInt("Offer");
		}
		if (isSet == 0){
			Menu.SetOtherKey(329);
		}else {
			PlayerPrefs.SetInt("Offer", 0);
		}
		PlayerPrefs.Save();
		Menu.NeedUpdate = true;
	}

	/// <summary>
	/// Marks the open-everything purchase with 666; the next NeedUpdate in Update then calls
	/// DonateOpenAll.
	/// </summary>
	public static void BuyAll() {
		isAdv = false;
		Menu.SetOtherKey(329);
		PlayerPrefs.SetInt("open_all", 666);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// For the IsWildtangent store only: a DONE purchase marks ads as bought and queues a level
	/// unlock for the next Update.
	/// </summary>
	public static void BuyLevel( int product, TalriNix.SDK.ForwardClasses.ProfileManager.PurchaseStates state, Dictionary<string, string> dict ) {
		if (TalriNix.SDK.Properties.Get("IsWildtangent", string.Empty) != "1"){
			return;
		}
		if (state != TalriNix.SDK.ForwardClasses.ProfileManager.PurchaseStates.DONE){
			return;
		}
		isAdv = false;
		PlayerPrefs.SetInt("other_key", 329);
		PlayerPrefs.Save();
		Banners.other_key = 329;
		Menu.NeedUnblockNextLevel = true;
		Menu.NeedUpdate = true;
	}

	/// <summary>
	/// Gives the first locked level a score equal to its column-1 threshold; for level 3 that is
	/// 1800, which SetStars shows as blue because only scores above 1800 are silver.
	/// </summary>
	public void UnblockNextLevel() {
		if (PlayerPrefs.GetInt("Level3") == 0) {
			PlayerPrefs.SetInt("Level3", tracks_points[3, 1]);
		}else if (PlayerPrefs.GetInt("Level4") == 0) {
			PlayerPrefs.SetInt("Level4", tracks_points[4, 1]);
		}else if (PlayerPrefs.GetInt("Level5") == 0) {
			PlayerPrefs.SetInt("Level5", tracks_points[5, 1]);
		}else if (PlayerPrefs.GetInt("Level6") == 0) {
			PlayerPrefs.SetInt("Level6", tracks_points[6, 1]);
		}else if (PlayerPrefs.GetInt("Level7") == 0) {
			PlayerPrefs.SetInt("Level7", tracks_points[7, 1]);
		}
	}

	/// <summary>
	/// Reads the stored payment ids, removes spaces, splits on ':' and adds ios_donate_table coins
	/// per id to the pending coins: "1:2" adds 5000 + 13000. A non-numeric id makes Convert.ToInt32
	/// throw; the stored list is cleared afterward.
	/// </summary>
	public void WildTangentDonate( string StrDon_id2 ) {
		Menu.SetOtherKey(329);
		string str = TalriNix.SDK.Natives.GetWildTangentPref();
		Debug.Log("WT Payments = " + str);
		str = str.Replace(" ", string.Empty);
		if (str == string.Empty){
			return;
		}
		string[] strSpl = str.Split(':');
		foreach (var StrDon_id in strSpl) {
			Debug.Log("WT Payments StrDon_id = " + StrDon_id);
			if (StrDon_id == string.Empty){
				continue;
			}
			int Don_id = System.Convert.ToInt32(StrDon_id);
			int coins = 0;
			if (PlayerPrefs.HasKey("DonateCoinsPref")){
				coins = PlayerPrefs.GetInt("DonateCoinsPref");
			}
			coins += Menu.ios_donate_table[Don_id];
			PlayerPrefs.SetInt("DonateCoinsPref", coins);
			PlayerPrefs.Save();
		}
		TalriNix.SDK.Natives.ClearWildTangentPref();
		Menu.NeedUpdate = true;
	}

	/// <summary>
	/// A DONE purchase marks ads as bought, grants the product's coins and asks Update for a
	/// coins-only refresh; either way the state goes back to garage.
	/// </summary>
	public static void BuyLockScreen( int product, TalriNix.SDK.ForwardClasses.ProfileManager.PurchaseStates state, Dictionary<string, string> dict ) {
		if (state != TalriNix.SDK.ForwardClasses.ProfileManager.PurchaseStates.DONE){
			Banners.gameState = Banners.state.garage;
			return;
		}
		isAdv = false;
		Menu.SetOtherKey(329);
		Menu.CoinsOnly = true;
		Menu.NeedUpdate = true;
		Menu.Addcoins(product);
		Banners.gameState = Banners.state.garage;
	}

	/// <summary>
	/// Waits 0.1 s of real time, restores the pressed button's colour, then runs the action for its
	/// name; isNullClick stays false meanwhile so taps are ignored.
	/// </summary>
	IEnumerator ClickButton( string butt_name ) {
		isNullClick = false;
		float pauseEndTime = Time.realtimeSinceStartup + 0.1f;
		while (Time.realtimeSinceStartup < pauseEndTime) { yield return 0; }
		if (last_gui) {
			last_gui.material.color = color_last;
		}
		last_gui = null;

		int _score;
		switch (butt_name) {
			case "close_LanlazoSplash":
				LanlazoSplash.SetActive(false);
			break;
			case "LoadingAmazon":
				LoadAmazonAch = false;
				LoadAmazonRait = false;
				LoadingAmazon.SetActive(false);
			break;
			case "lock":
				window_lock_car.SetActive(true);//show window
				title_lock_car.text = DoTranslate("LOCK_CAR_TEXT_1") + " " + current_car_id + " " + DoTranslate("LOCK_CAR_TEXT_2");
			break;
			case "close_car_ok": // Locked car here
				window_lock_car.SetActive(false);
			break;
			case "go_to_next":
				GoToText();
			break;
			case "p_continue": // PAUSE CONTINUE
				PauseContinue();
				ClearJLvls();
				hor_cur = -1;
				ver_cur = -1;
				now_pedal = false;
				now_fire = false;
				now_nitro = false;
				jb_cursor.SetActiveF(false);
			break;
			// Leaves the race for the garage with the time scale at 0, which OnLoadGarage sets
			// back to 1; the tutorial also drops its text and returns to track select.
			case "p_exit": // PAUSE EXIT
				invert_hv = false;
				JBReturnToGarage();
				Banners.gameState = Banners.state.garage;
				if (SoundScript.RaceMusic.isPlaying) {
					SoundScript.RaceMusic.Pause();
				}
				JCar.is_pause = false;
				gameplay_butons.SetActive(false);
				pause.SetActive(false);
				if (isThisTutorial) {
					tutorial_bg.SetActive(false);
					Destroy(JCar.tutorial_text);
					isLoadSelectLevel = true;
				}
				main_menu_bg.SetActive(true);
				main_menu_loading.SetActive(true);
				go_to_next.SetActive(false);
				bg_to_next.SetActive(false);
				timer_loading.text = string.Empty;
				timer_loading1.text = string.Empty;
				Time.timeScale = 0.0F;
				Menu.blockEscape = false;
				Application.LoadLevel(2);
				SelectFirstJB(2, 1);
			break;
			case "exit_ok":
				PlayerPrefs.Save();
				Assets.Scripts.GSsdk.GsSdk.DeInit();
				Application.Quit();
			break;
			case "exit_cancel":
				Banners.gameState = Banners.state.menu;
				ToNextMenu(main_menu);
			break;
			case "p_sound":
				ChangeSound();
				UpdateAudioButtons();
			break;
			case "p_music":
				ChangeMusic();
				UpdateAudioButtons();
			break;
			// In a race, OK resumes play; elsewhere it returns to the window behind the popup and
			// its saved selection.
			case "jhelp_ok":
				Joystick.CloseJbHelp(popup_jb_msg);
				if (cur_state == "game") {
					PauseContinue();
					now_pedal = false;
					now_fire = false;
					now_nitro = false;
					jb_cursor.SetActiveF(false);
				}else {
					ToNextMenu(last_window);
					SelectFirstJB(fh_cur, fv_cur);
				}
			break;
			case "day_garage":
				JBReturnToGarage();
				DayGarage();
				SelectFirstJB(2, 1);//DaySelect
			break;
			case "restart": // RESTART BUTTON
				RestartRace();
			break;
			// Starts the level purchase: product 6 for the IsWildtangent store, product 3
			// otherwise.
			case "unblock_ok":
				JbReturnToSelectMap();
				unblock_level.SetActive(false);
				if (TalriNix.SDK.Properties.Get("IsWildtangent", string.Empty) == "1"){
					TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(6, null);
				}else{
					TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(3, null);
				}
			break;
			case "donate":
				confirm_window.SetActive(false);
				select_car_skin.SetActive(false);
				TalriNix.SDK.ForwardClasses.Analytics.Track("Store_enter", "From=plus");
				ShowDonateWindow();
			break;
			case "donate_cancel":
				Menu.NeedUpdate = true;
				upgrades.SetActive(true);
				donate_window.SetActive(false);
				Banners.gameState = Banners.state.garage;
				invert_hv = false;
				JBReturnToGarage();
				SelectFirstJB(fh_cur, fv_cur);
			break;
			case "tmzp_giftcenter":
				LanlazoSDK.startLanlazoCenter(TalriNix.SDK.Natives.GetDeviceID());
			break;
			case "don_ok_4_android":
				if( Assets.Scripts.GSsdk.GsSdk.IsAvailable() ) {
					GsdkStartPurchase(3, "com.talrinix.zombiederby.coins4");
				}
			break;
			case "don_ok_0_ios":
			case "don_ok_0_android":
				if( Assets.Scripts.GSsdk.GsSdk.IsAvailable() ){
					GsdkStartPurchase(0, "com.talrinix.zombiederby.coins1");
				}else{
					if (is_iOS){
						TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(1, null);
					}
					TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(1, null);
				}
			break;
			case "don_ok_1_ios":
			case "don_ok_1_android":
				if( Assets.Scripts.GSsdk.GsSdk.IsAvailable() ){
					GsdkStartPurchase(1, "com.talrinix.zombiederby.coins2");
				}else if (is_iOS){
					TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(2, null);
				}else{
					TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(2, null);
				}
			break;
			case "don_ok_2_ios":
			case "don_ok_2_android":
				if (TalriNix.SDK.Properties.Get("isCHEAT", string.Empty) != string.Empty) {
					Menu.Addcoins(5);
					Menu.NeedUpdate = true;
				}
				if( Assets.Scripts.GSsdk.GsSdk.IsAvailable() ){
					GsdkStartPurchase(2, "com.talrinix.zombiederby.coins3");
				}else if (is_iOS){
					TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(3, null);
				}else{
					TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(5, null);
				}
			break;

			case "don_ok_free": // Add coins // offerwall // don_ok_3_android
			case "don_ok_3_android":
				Debug.Log("OFFERS_CFG = " + PlayerPrefs.GetInt("OFFERS_CFG", 0));
				int offer = PlayerPrefs.GetInt("OFFERS_CFG", 0);
				// OFFERS_CFG picks the offer source: 0 nothing, 1 the offer wall, 2 TrialPay twice
				// then the offer wall once, 3 only raises isOfferwall.
				switch (offer) {
					case 0:

						break;
					case 1:

						Dictionary<string, object> additionalParams = new Dictionary<string, object>();
						additionalParams.Add(extraParamName, extraParamValue);
						SuperSonicAndroid.showOfferWall(appKey, appUserID, false, additionalParams);

						break;
					case 2:
						if (SwithOfferFlag < 2) {
							ZDTrialPay.Show();
						}else if (SwithOfferFlag >= 2) {
							Dictionary<string, object> AddParam = new Dictionary<string, object>();
							AddParam.Add(extraParamName, extraParamValue);
							SuperSonicAndroid.showOfferWall(appKey, appUserID, false, AddParam);
						}

						SwithOfferFlag++;
						if (SwithOfferFlag > 2) {
							SwithOfferFlag = 0;
						}
						break;
					case 3:
						isOfferwall = true;
						break;
				}
			break;
			case "don_free_coins":
				Debug.Log("don_free_coins start");
				Debug.Log("don_free_coins chall");
				SponsorPayPluginMonoBehaviour.PluginInstance.StartBrandEngage();
			break;
			case "don_ok_3_ios":
			case "don_ok_all_android": // Open all levels donate button
				if (is_iOS){
					TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(4, null);
				}else{
					TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(3, null);
				}
				Menu.NeedUpdate = true;
			break;
			case "don_ok_adv": // Remove banners
				Banners.gameState = Banners.state.DonateMenu;
				TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(4, null);
			break;
			case "don_adv_ios":
				TalriNix.SDK.ForwardClasses.ProfileManager.purchaseProduct(0, null);
				Menu.NeedUpdate = true;
			break;

			case "don_ok_Thumz_android": // Start lanlazo menu
				MonoBehaviour.print("LanlazoSDK startPurchase");
				string sku = TalriNix.SDK.Properties.Get("Lanlazo", string.Empty);
				LanlazoSDK.startPurchase(sku, false, string.Empty);
				MonoBehaviour.print("LanlazoSDK startPurchase fin");
			break;
			case "pre_donate_ok":
				TalriNix.SDK.ForwardClasses.Analytics.Track("Store_enter", "From=dialog");
				pre_donate_window.SetActive(false);
				ShowDonateWindow();
			break;
			case "pre_donate_cancel":
				pre_donate_window.SetActive(false);
				donate_window.SetActive(false);
				UpgradeShop();
				JBReturnToGarage();
				SelectFirstJB(fh_cur, fv_cur);
			break;
			case "main_start":
				Banners.gameState = Banners.state.selectLevel;
				ToNextMenu(select_track);
				break;
			case "main_options":
				ifShowOptions = !ifShowOptions;
				UpdateMainButtons();
				TalriNix.SDK.ForwardClasses.Analytics.Track("Settings", null);
				if (ifShowOptions) {
					if (ifShowInfo) {
						ClearJLvls();
						jblvl1.Add(all_jb[0]);
						jblvl1.Add(all_jb[6]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
						jblvl1.Add(all_jb[9]);
						jblvl1.Add(all_jb[4]);
						jblvl2.Add(all_jb[7]);
						jblvl2.Add(all_jb[8]);
						jblvl2.Add(all_jb[10]);
						Joystick.AddJbButtonToCollection(jblvl2, all_jb[11]);
						jblvl3.Add(all_jb[5]);
						max_lvl = 3;
					}else {
						ClearJLvls();
						jblvl1.Add(all_jb[0]);
						jblvl1.Add(all_jb[6]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
						jblvl1.Add(all_jb[4]);
						jblvl2.Add(all_jb[7]);
						jblvl2.Add(all_jb[8]);
						jblvl3.Add(all_jb[5]);
						max_lvl = 3;
					}
				}else {
					if (ifShowInfo) {
						ClearJLvls();
						jblvl1.Add(all_jb[0]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
						jblvl1.Add(all_jb[9]);
						jblvl1.Add(all_jb[4]);
						jblvl2.Add(all_jb[10]);
						Joystick.AddJbButtonToCollection(jblvl2, all_jb[11]);
						jblvl3.Add(all_jb[5]);
						max_lvl = 3;
					}else {
						ClearJLvls();
						jblvl1.Add(all_jb[0]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
						jblvl1.Add(all_jb[4]);
						jblvl2.Add(all_jb[5]);
						max_lvl = 2;
					}
				}
			break;
			case "main_info":
				ifShowInfo = !ifShowInfo;
				UpdateMainButtons();
				if (ifShowInfo) {
					if (ifShowOptions) {
						ClearJLvls();
						jblvl1.Add(all_jb[0]);
						jblvl1.Add(all_jb[6]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
						jblvl1.Add(all_jb[9]);
						jblvl1.Add(all_jb[4]);
						jblvl2.Add(all_jb[7]);
						jblvl2.Add(all_jb[8]);
						jblvl2.Add(all_jb[10]);
						Joystick.AddJbButtonToCollection(jblvl2, all_jb[11]);
						jblvl3.Add(all_jb[5]);
						max_lvl = 3;
					}else {
						ClearJLvls();
						jblvl1.Add(all_jb[0]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
						jblvl1.Add(all_jb[9]);
						jblvl1.Add(all_jb[4]);
						jblvl2.Add(all_jb[10]);
						Joystick.AddJbButtonToCollection(jblvl2, all_jb[11]);
						jblvl3.Add(all_jb[5]);
						max_lvl = 3;
					}
				}else {
					if (ifShowOptions) { // when ifShowInfo becomes false
						ClearJLvls();
						jblvl1.Add(all_jb[0]);
						jblvl1.Add(all_jb[6]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
						jblvl1.Add(all_jb[4]);
						jblvl2.Add(all_jb[7]);
						jblvl2.Add(all_jb[8]);
						jblvl3.Add(all_jb[5]);
						max_lvl = 3;
					}else {
						ClearJLvls();
						jblvl1.Add(all_jb[0]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[60]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[1]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[2]);
						Joystick.AddJbButtonToCollection(jblvl1, all_jb[3]);
						jblvl1.Add(all_jb[4]);
						jblvl2.Add(all_jb[5]);
						max_lvl = 2;
					}
				}
			break;
			case "main_sound":
				ChangeSound();
				UpdateMainButtons();
			break;
			case "main_music":
				ChangeMusic();
				if (!isMusic) {
					disable_music.SetActive(true);
					SoundScript.MenuMusic.Stop();
				}else {
					disable_music.SetActive(false);
					StopCoroutine("FadeAudio");
					SoundScript.MenuMusic.Stop();
					SoundScript.RaceMusic.volume = 0.7f;
					SoundScript.MenuMusic.volume = 0.7f;
					SoundScript.MenuMusic.Play();
				}
			break;
			// Both branches open the reset window; a saved 3290 key is written back unchanged.
			case "main_reset":
				TalriNix.SDK.ForwardClasses.Analytics.Track("Reset_tap", null);
				if (PlayerPrefs.GetInt("other_key") == 3290) {
					ToNextMenu(reset_window);
					PlayerPrefs.SetInt("other_key", 3290);
					PlayerPrefs.Save();
				}else {
					ToNextMenu(reset_window);
				}
			break;
			// DeleteAll wipes every saved key, including the ads key and scores, so the tank is
			// refilled to 27000, the value with no level passed, and car 0 is owned again.
			case "res_ok":
				PlayerPrefs.DeleteAll();
				JCar.credits = 0;
				PlayerPrefs.SetInt("Car0.Bought", 1);
				PlayerPrefs.SetInt("global_fuel", MaxFuelForCurrentLevel());
				ToNextMenu(main_menu);
			break;
			case "res_cancel":
				ToNextMenu(main_menu);
			break;
			case "main_achieves":
				// With Amazon products the button toggles the request that FixedUpdate serves, and
				// IsDashboard makes it show the overlay.
				if (!AMAZONPRDCTS) {
					ToNextMenu(achievements);
					UpdateAchievements();
				}else {
					LoadAmazonAch = !LoadAmazonAch;
					IsDashboard = LoadAmazonAch;
				}
			break;
			case "ach_cancel":
				ToNextMenu(main_menu);
			break;
			case "main_rating":
				if (AMAZONPRDCTS) {
					LoadAmazonRait = !LoadAmazonRait;
					IsDashboard = LoadAmazonRait;
				}else {
					rating_current = 1;
					ToNextMenu(rating_window);
					// The leaderboard score is the sum of the five track scores.
					_score = PlayerPrefs.GetInt("Level3") + PlayerPrefs.GetInt("Level4") + PlayerPrefs.GetInt("Level5") + PlayerPrefs.GetInt("Level6") + PlayerPrefs.GetInt("Level7");
					rating_positon.text = "";
					rating_nickname.text = "";
					rating_scores.text = "";
                
					// Offline, the rating window opens with empty tables and only the arrows are
					// set up.
					if (!TalriNix.SDK.Natives.ConnectionInfoType().connected) {
						UpdateRating();
						break;
					}
					if ( TalriNix.SDK.Natives.NetworkSupported(TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetworkProfiler.YOURCRAFT)) {
						TalriNix.SDK.Natives.SubmitScores(0, _score, TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetworkProfiler.YOURCRAFT, true, true);
						TalriNix.SDK.Natives.SubmitScores(1, PlayerPrefs.GetInt("ach_1"), TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetworkProfiler.YOURCRAFT, true, true);
						TalriNix.SDK.ForwardClasses.ProfileManager.registerGetScoresCallBack(new TalriNix.SDK.ForwardClasses.ProfileManager.GetScoresCallBack(UpdateScores));
						TalriNix.SDK.Natives.GetScores(1, TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetworkProfiler.YOURCRAFT, 0, 5, 3, 1, true, true);
					}
				}
			break;
			// The left and right arrows submit both scores again and ask for leaderboard 0 or 1;
			// UpdateScores fills the table when the answer arrives.
			case "rating_left":
				if (rating_current == 0) {
					Debug.Log("rating_current is 0");
					break;
				}
				rating_current = 0;
				rating_scroll = 1;
				_score = PlayerPrefs.GetInt("Level3") + PlayerPrefs.GetInt("Level4") + PlayerPrefs.GetInt("Level5") + PlayerPrefs.GetInt("Level6") + PlayerPrefs.GetInt("Level7");
				rating_positon.text = "";
				rating_nickname.text = "";
				rating_scores.text = "";
				if (!TalriNix.SDK.Natives.ConnectionInfoType().connected) {
					UpdateRating();
					break;
				}
				TalriNix.SDK.Natives.SubmitScores(0, _score, TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetworkProfiler.YOURCRAFT, true, true);
				TalriNix.SDK.Natives.SubmitScores(1, PlayerPrefs.GetInt("ach_1"), TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetworkProfiler.YOURCRAFT, true, true);
				TalriNix.SDK.ForwardClasses.ProfileManager.registerGetScoresCallBack(new TalriNix.SDK.ForwardClasses.ProfileManager.GetScoresCallBack(UpdateScores));
				TalriNix.SDK.Natives.GetScores(0, TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetworkProfiler.YOURCRAFT, 0, 5, 3, 1, true, true);
			break;
			case "rating_right":
				if (rating_current == 1) {
					Debug.Log("rating_current is 1");
					break;
				}
				rating_current = 1;
				rating_scroll = 1;
				_score = PlayerPrefs.GetInt("Level3") + PlayerPrefs.GetInt("Level4") + PlayerPrefs.GetInt("Level5") + PlayerPrefs.GetInt("Level6") + PlayerPrefs.GetInt("Level7");
				rating_positon.text = "";
				rating_nickname.text = "";
				rating_scores.text = "";
				if (!TalriNix.SDK.Natives.ConnectionInfoType().connected) {
					UpdateRating();
					break;
				}
				TalriNix.SDK.Natives.SubmitScores(0, _score, TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetworkProfiler.YOURCRAFT, true, true);
				TalriNix.SDK.Natives.SubmitScores(1, PlayerPrefs.GetInt("ach_1"), TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetworkProfiler.YOURCRAFT, true, true);
				TalriNix.SDK.ForwardClasses.ProfileManager.registerGetScoresCallBack(new TalriNix.SDK.ForwardClasses.ProfileManager.GetScoresCallBack(UpdateScores));
				TalriNix.SDK.Natives.GetScores(1, TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetworkProfiler.YOURCRAFT, 0, 5, 3, 1, true, true);
			break;
			case "rating_exit":
				ToNextMenu(main_menu);
			break;
			// With the share window open, the three network buttons form row 1 and its close
			// button row 2.
			case "butt_share":
				TalriNix.SDK.ForwardClasses.Analytics.Track("Ach_share", null);
				PlayerPrefs.Save();
				share_window.SetActive(true);

				// Set JB buttons
				ClearJLvls();
				hor_cur = -1;
				ver_cur = -1;
				jb_cursor.SetActiveF(false);
				jblvl1.Add(all_jb[51]);
				jblvl1.Add(all_jb[52]);
				jblvl1.Add(all_jb[53]);
				jblvl2.Add(all_jb[54]);
				max_lvl = 2;
			break;
			case "share_cancel":
				share_window.SetActive(false);

				// Set JB buttons
				ClearJLvls();
				hor_cur = -1;
				ver_cur = -1;
				jb_cursor.SetActiveF(false);
				jblvl1.Add(all_jb[14]);
				jblvl1.Add(all_jb[50]);
				max_lvl = 1;
			break;
			case "share_vk":
				Share("vk");
			break;
			case "share_fb":
				Share("fb");
			break;
			case "share_twitter":
				Share("twitter");
			break;
			case "main_vk":
				TalriNix.SDK.ForwardClasses.Analytics.Track("Vkontakte", null);
				PlayerPrefs.Save();
				if (SDKMain.sdk_init) {
					TalriNix.SDK.ForwardClasses.ProfileManager.openExternalNetworkURL(TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetwork.EXTERNAL_NETWORK_VKONTAKTE);
				}
			break;
		case "main_fb":
			TalriNix.SDK.ForwardClasses.Analytics.Track("Facebook", null);
			PlayerPrefs.Save();
			if (SDKMain.sdk_init) {
				TalriNix.SDK.ForwardClasses.ProfileManager.openExternalNetworkURL(TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetwork.EXTERNAL_NETWORK_FACEBOOK);
			}
			break;
		case "main_twitter":
			TalriNix.SDK.ForwardClasses.Analytics.Track("Twitter", null);
			PlayerPrefs.Save();
			if (SDKMain.sdk_init) {
				TalriNix.SDK.ForwardClasses.ProfileManager.openExternalNetworkURL(TalriNix.SDK.ForwardClasses.ProfileManager.SocialNetwork.EXTERNAL_NETWORK_TWITTER);
			}

			break;
			case "main_rss":
				PlayerPrefs.Save();
				if (TalriNix.SDK.ForwardClasses.Core.Initialized()) {
					TalriNix.SDK.ForwardClasses.ServerArticles.init(0, null);
					TalriNix.SDK.ForwardClasses.ServerArticles.show();
				}
			break;
			case "main_credits":
				TalriNix.SDK.ForwardClasses.Analytics.Track("About", null);
				ToNextMenu(credits_window);
			break;
			case "c_exit":
				ToNextMenu(main_menu);
			break;
			// Closing the final window shows the race result with its pad row.
			case "f_exit":
				TalriNix.SDK.ForwardClasses.Analytics.Track("Level" + current_level_id + "_complete", null);
				final_window.SetActive(false);
				Banners.final_window_Active = false;
				JBComplete();
				complete.SetActive(true);
			break;
			// The tutorial races car 0 on track 3 with fixed part levels set on JCar only, not
			// saved, and skips the next ad.
			case "select_tutorial": // Tutorial choise
				noad = true;
				TalriNix.SDK.ForwardClasses.Analytics.Track("Tutorial", null);
				main_menu.SetActive(false);
				select_track.SetActive(false);
				current_level_id = 3;
				isThisTutorial = true;

				JCar.current_tutorial_step = 0;
				JCar.engine_lvl = 2;
				JCar.wheels_lvl = 2;
				JCar.fuel_lvl = 1;
				JCar.saw_lvl = 0;
				JCar.nitro_lvl = 2;
				JCar.gun_lvl = 2;
				current_car_id = 0;

				Time.timeScale = 1.0F;
				StartCoroutine("StartRace");
				Debug.Log("start");
			break;
			// Each track button pairs a track with a starting car; a locked track offers the
			// unlock purchase only when the track before it has a score.
			case "select_desert": // Map select buttosn
				main_menu.SetActive(false);
				current_level_id = 3;
				current_car_id = 0;
				OpenGarage();
			break;
			case "select_forest":
				if (PlayerPrefs.GetInt("Level3") != 0) {
					main_menu.SetActive(false);
					current_level_id = 4;
					current_car_id = 1;
					OpenGarage();
				}else {
					UnblockLevel();
				}
			break;
			case "select_bagdad":
				if (PlayerPrefs.GetInt("Level4") != 0) {
					main_menu.SetActive(false);
					current_level_id = 5;
					current_car_id = 2;
					OpenGarage();
				}else if (PlayerPrefs.GetInt("Level3") != 0) {
					UnblockLevel();
				}
			break;
			case "select_final":
				if (PlayerPrefs.GetInt("Level5") != 0) {
					main_menu.SetActive(false);
					current_level_id = 6;
					current_car_id = 3;
					OpenGarage();
				}else if (PlayerPrefs.GetInt("Level4") != 0) {
					UnblockLevel();
				}
			break;
			case "select_field":
				if (PlayerPrefs.GetInt("Level6") != 0) {
					main_menu.SetActive(false);
					current_level_id = 7;
					current_car_id = 4;
					OpenGarage();
				}else if (PlayerPrefs.GetInt("Level5") != 0) {
					UnblockLevel();
				}
			break;
			case "select_back":
				Banners.gameState = Banners.state.menu;
				ToNextMenu(main_menu);
			break;
			case "unblock_cancel":
				JbReturnToSelectMap();
				unblock_level.SetActive(false);
			break;
			case "up_prev_car":
				// Changing car closes the purchase confirmation and redraws the shop for the new
				// car.
				confirm_window.SetActive(false);
				if (current_car_id > 0) {
					current_car_id--;
					UpgradeShop();
				}
			break;
			case "up_next_car":
				confirm_window.SetActive(false);
				if (current_car_id < prefab_cars.Length - 1) {
					current_car_id++;
					UpgradeShop();
				}
			break;
			case "buy_car":
				up_car_cost.text = string.Empty;
				buy_car_button.SetActive(false);
				// Both buy buttons hide first and only confirm the purchase when the car's
				// ownership allows it.
				if (PlayerPrefs.GetInt("Car" + current_car_id + ".Bought") == 0) {
					PreConfirm(car_names[current_car_id], butt_name, 0, cars_price[current_car_id]);
				}
			break;
			case "buy_skin":
				up_car_cost.text = string.Empty;
				buy_skin_button.SetActive(false);
				Joystick.RemoveFromJbButtonCollections(jblvl2, all_jb[66]);
				if (PlayerPrefs.GetInt("Car" + current_car_id + ".Bought") == 1) {
					PreConfirm(DoTranslate("SKIN_FOR") + ":\n" + car_names[current_car_id], butt_name, 0, skin_cost);
				}
			break;
			case "up_paint":
				TalriNix.SDK.ForwardClasses.Analytics.Track("Skin_tap", null);
				confirm_window.SetActive(false);
				donate_window.SetActive(false);
				select_car_skin.SetActive(true);
				int current_skin_id = PlayerPrefs.GetInt("Car" + current_car_id + ".Color");
				if (current_skin_id == 0) {
					skin_arrows[0].SetActive(true);
					skin_arrows[1].SetActive(false);
				}else if (current_skin_id == 1) {
					skin_arrows[1].SetActive(true);
					skin_arrows[0].SetActive(false);
				}

				ClearJLvls();
				fh_cur = hor_cur;
				fv_cur = ver_cur;
				hor_cur = -1;
				ver_cur = -1;
				jb_cursor.SetActiveF(false);
				jblvl1.Add(all_jb[56]);
				jblvl1.Add(all_jb[57]);
				max_lvl = 1;
				SelectFirstJB(0, 1);
			break;
			case "skin_default":
				PlayerPrefs.SetInt("Car" + current_car_id + ".Color", 0);
				select_car_skin.SetActive(false);
				UpgradeShop();
				JBReturnToGarage();
				SelectFirstJB(fh_cur, fv_cur);
			break;
			case "skin_pro":
				PlayerPrefs.SetInt("Car" + current_car_id + ".Color", 1);
				select_car_skin.SetActive(false);
				UpgradeShop();
				JBReturnToGarage();
				SelectFirstJB(fh_cur, fv_cur);
			break;
			case "shop_ok":
				confirm_window.SetActive(false);
				Confirm(shop_last_item_title);
				JBReturnToGarage();
				SelectFirstJB(fh_cur, fv_cur);
			break;
			case "shop_cancel":
				confirm_window.SetActive(false);
				UpgradeShop();
				JBReturnToGarage();
				SelectFirstJB(fh_cur, fv_cur);
			break;
			case "up_buy_global_fuel":
				fuel_buy_window.SetActive(true);
				DrawFuelBar();
			break;
			case "buy_fuel_cancel":
				fuel_buy_window.SetActive(false);
				JBReturnToGarage();
				SelectFirstJB(fh_cur, fv_cur);
			break;
			// The three buttons buy 1, 10 or 25 litres and redraw the bar.
			case "buy_global_fuel_1":
				IncreaseFuel(1, false);
				DrawFuelBar();
			break;
			case "buy_global_fuel_2":
				IncreaseFuel(10, false);
				DrawFuelBar();
			break;
			case "buy_global_fuel_3":
				IncreaseFuel(25, false);
				DrawFuelBar();
			break;
			case "fuel_low_buy":
				IncreaseFuel(need_fuel, true);
			break;
			// The confirmation shows the level the upgrade leads to, counted from 2 for engine,
			// wheels and fuel and from 1 for nitro and gun.
			case "up_engine_buy":
				if (JCar.engine_lvl < engine_upgrade.Length) {
					PreConfirm("ENGINE", butt_name, JCar.engine_lvl + 2, (int) (engine_upgrade[JCar.engine_lvl] * mnozh_shop[current_car_id]));
				}
			break;
			case "up_wheels_buy":
				// Pressing the wheels button also ends the tutorial highlight on it.
				tutorial_garage_item.material.color = new Color32(135, 135, 135, 255);
				if (JCar.wheels_lvl < wheels_upgrade.Length) {
					PreConfirm("WHEELS", butt_name, JCar.wheels_lvl + 2, (int) (wheels_upgrade[JCar.wheels_lvl] * mnozh_shop[current_car_id]));
				}
			break;
			case "up_fuel_buy":
				if (JCar.fuel_lvl < fuel_upgrade.Length) {
					PreConfirm("FUEL", butt_name, JCar.fuel_lvl + 2, (int) (fuel_upgrade[JCar.fuel_lvl] * mnozh_shop[current_car_id]));
				}
			break;
			case "up_saw_buy":
				if (JCar.saw_lvl < saw_upgrade.Length) {
					PreConfirm("SAW", butt_name, 1, (int) (saw_upgrade[JCar.saw_lvl] * mnozh_shop[current_car_id]));
				}
			break;
			case "up_nitro_buy":
				if (JCar.nitro_lvl < nitro_upgrade.Length) {
					PreConfirm("NITRO", butt_name, JCar.nitro_lvl + 1, (int) (nitro_upgrade[JCar.nitro_lvl] * mnozh_shop[current_car_id]));
				}
			break;
			case "up_gun_buy":
				if (JCar.gun_lvl < gun_upgrade.Length) {
					PreConfirm("GUN", butt_name, JCar.gun_lvl + 1, (int) (gun_upgrade[JCar.gun_lvl] * mnozh_shop[current_car_id]));
				}
			break;
			case "up_go": // FIGHT!!!!
				LoadAd();
				// On iOS a race needs a global stock of at least the car's tank. Otherwise
				// need_fuel is one litre more than the shortfall in whole litres: tank 5000 and
				// stock 3250 leave 1750, which gives 18 litres.
				if (is_iOS) {
					if (PlayerPrefs.GetInt("global_fuel") >= JCar.fuel) {
						StartCoroutine("StartRace");
					}else {
						need_fuel = 1 + (int) (JCar.fuel - PlayerPrefs.GetInt("global_fuel")) / 100;
						string text_label = DoTranslate("FUEL_LOW_BUY").Replace("[x]", need_fuel.ToString());
						fuel_low_fuel_count.text = text_label;
						fuel_low_price.text = string.Empty + (need_fuel * FuelCostPerLiter());
						fuel_low_window.SetActive(true);

						if (hasJoystick) {
							invert_hv = true;

							hor_cur = -1;
							ver_cur = -1;
							ClearJLvls();
							jblvl1.Add(all_jb[76]);
							jblvl1.Add(all_jb[74]);
							jblvl1.Add(all_jb[75]);
							max_lvl = 1;
							SelectFirstJB(0, 1);
						}
						SetText(fuel_low_text, DoTranslate("FUEL_LOW_TEXT"), 8, false);
					}
				}else {
					StartCoroutine("StartRace");
				}
			break;
			// Racing anyway needs more than 200 hundredths, 2 litres; otherwise the player returns
			// to the garage.
			case "fuel_low_go":
				fuel_low_window.SetActive(false);
				if (PlayerPrefs.GetInt("global_fuel") > 200) {
					StartCoroutine("StartRace");
				}else {
					JBReturnToGarage();
					SelectFirstJB(fh_cur, fv_cur);
				}
			break;
			case "fuel_low_cancel":
				fuel_low_window.SetActive(false);
				JBReturnToGarage();
				SelectFirstJB(fh_cur, fv_cur);
			break;
			case "up_back":
				Banners.gameState = Banners.state.selectLevel;
				ToNextMenu(select_track);
			break;
		}
		isNullClick = true;
	}

	#region Gamesure
	/// <summary>
	/// Closes the store and returns to the garage with its pad selection.
	/// </summary>
	private void CloseDonateWindow() {
		donate_window.SetActive(false);
		UpgradeShop();
		JBReturnToGarage();
		SelectFirstJB(fh_cur, fv_cur);
	}

	/// <summary>
	/// Grants the bought coins and closes the store when the Gamesure payment job reports success.
	/// </summary>
	private void GsPurchaseCallback( int idCoins ) {
		Menu.Addcoins(idCoins);
		CloseDonateWindow();
	}

	/// <summary>
	/// Each purchase gets its own GSPaymentJob, which Update polls until it finishes.
	/// </summary>
	private void GsdkStartPurchase( int idCoins, string sku ) {
		gsPaymentThread = new GSPaymentJob();
		gsPaymentThread.PurchaseCallbackAction = GsPurchaseCallback;
		gsPaymentThread.IdCoins = idCoins;
		gsPaymentThread.Sku = sku;
		gsPaymentThread.OnFinishAction = null;
		gsPaymentThread.Start();
	}
	#endregion Gamesure

	/// <summary>
	/// Lists up to 10 scores, one per line in each column; an error still refreshes the arrows
	/// through UpdateRating.
	/// </summary>
	public void UpdateScores( int error, TalriNix.SDK.Scores[] scores ) {
		Debug.Log("UpdateScores, error = " + error);
		if (error != 0) {
			UpdateRating();
			return;
		}
		int _limit = 10;
		if (scores.Length < _limit) {
			_limit = scores.Length;
		}
		int _counter = 0;
		rating_positon.text = "";
		rating_nickname.text = "";
		rating_scores.text = "";
		for (int i = 0; i < _limit; i++) {
			_counter++;
			rating_positon.text += scores[i].Position + "\n";
			rating_nickname.text += scores[i].Name + "\n";
			rating_scores.text += scores[i].Score + "\n";
			if (_counter > 9) {
				break;
			}
		}
		UpdateRating();
	}

	/// <summary>
	/// Goes ahead when the car is owned or the item is the car or its skin. An affordable item
	/// opens the confirmation, saving the selection and unlocking the tutorial; otherwise, when any
	/// store button is shown, the pre-donate prompt opens; otherwise nothing happens.
	/// </summary>
	private void PreConfirm( string friendly_name, string item_name, int lvl, int cost ) {
		if ((PlayerPrefs.GetInt("Car" + current_car_id + ".Bought") == 1 &&
		     item_name != "buy_car" &&
		     item_name != "buy_skin") ||
		    (item_name == "buy_car" || item_name == "buy_skin")) {
			if (JCar.credits >= cost) {
				if (item_name != "buy_car" && item_name != "buy_skin") {
					shop_item_title.text = DoTranslate(friendly_name) + ", " + lvl + " " + DoTranslate("LVL");
				}else {
					shop_item_title.text = friendly_name;
				}
				shop_last_item_title = item_name;
				shop_item_cost.text = string.Empty + cost;
				if (tutorial_garage.activeSelf) {
					tutorial_garage_item.transform.localPosition = tutorial_garage_item_pos;
					tutorial_garage.SetActive(false);


					JoysticController.UnblockNavigateButtons(); // Unlock left, up, right, down buttons
				}
				confirm_window.SetActive(true);
				fh_cur = hor_cur;
				fv_cur = ver_cur;
				hor_cur = -1;
				ver_cur = -1;
				ClearJLvls();
				jb_cursor.SetActiveF(false);
				jblvl1.Add(all_jb[37]);
				jblvl1.Add(all_jb[38]);
				max_lvl = 1;
				SelectFirstJB(0, 1);
			}else if (don_ok_all_android.activeSelf ||
			          don_ok_3_android.activeSelf ||
			          don_ok_2_android.activeSelf ||
			          don_ok_1_android.activeSelf ||
			          don_ok_0_android.activeSelf) {
				confirm_window.SetActive(false);
				pre_donate_window.SetActive(true);
				SetText(tr_pre_donate, DoTranslate("DONATE"), 7, false);
				fh_cur = hor_cur;
				fv_cur = ver_cur;
				hor_cur = -1;
				ver_cur = -1;
				ClearJLvls();
				jb_cursor.SetActiveF(false);
				jblvl1.Add(all_jb[35]);
				jblvl1.Add(all_jb[36]);
				max_lvl = 1;
				SelectFirstJB(0, 1);
			}
		}
	}

	/// <summary>
	/// Charges the same price PreConfirm showed (base cost times the car's multiplier, truncated),
	/// raises the part level by one and saves it under the car's key before redrawing the shop.
	/// </summary>
	void Confirm( string butt_name ) {
		switch (butt_name) {
			case "buy_car":
				if (PlayerPrefs.GetInt("Car" + current_car_id + ".Bought") == 0) {
					PlayerPrefs.SetInt("Car" + current_car_id + ".Bought", 1);
					JCar.credits -= cars_price[current_car_id];
				}
				UpgradeShop();
			break;
			case "buy_skin":
				if (PlayerPrefs.GetInt("Car" + current_car_id + ".Bought") == 1) {
					PlayerPrefs.SetInt("Car" + current_car_id + ".SkinBought", 1);
					JCar.credits -= skin_cost;
					TalriNix.SDK.ForwardClasses.Analytics.Track("Skin_buy", "Car=" + GetCarNameByID(current_car_id));
				}
				UpgradeShop();
			break;
			case "up_engine_buy":
				if (JCar.engine_lvl < engine_upgrade.Length) {
					JCar.credits = JCar.credits - (int) (engine_upgrade[JCar.engine_lvl] * mnozh_shop[current_car_id]);
					JCar.engine_lvl++;
					PlayerPrefs.SetInt("Car" + current_car_id + ".Engine", JCar.engine_lvl);
					UpgradeShop();
			}
			break;
			case "up_wheels_buy":
				if (JCar.wheels_lvl < wheels_upgrade.Length) {
					JCar.credits = JCar.credits - (int) (wheels_upgrade[JCar.wheels_lvl] * mnozh_shop[current_car_id]);
					JCar.wheels_lvl++;
					PlayerPrefs.SetInt("Car" + current_car_id + ".Wheels", JCar.wheels_lvl);
					UpgradeShop();
				}
			break;
			case "up_fuel_buy":
				if (JCar.fuel_lvl < fuel_upgrade.Length) {
					JCar.credits = JCar.credits - (int) (fuel_upgrade[JCar.fuel_lvl] * mnozh_shop[current_car_id]);
					JCar.fuel_lvl++;
					PlayerPrefs.SetInt("Car" + current_car_id + ".Fuel", JCar.fuel_lvl);
					UpgradeShop();
				}
			break;
			case "up_saw_buy":
				if (JCar.saw_lvl < saw_upgrade.Length) {
					JCar.credits = JCar.credits - (int) (saw_upgrade[JCar.saw_lvl] * mnozh_shop[current_car_id]);
					JCar.saw_lvl++;
					PlayerPrefs.SetInt("Car" + current_car_id + ".Saw", JCar.saw_lvl);
					UpgradeShop();
				}
			break;
			case "up_nitro_buy":
				if (JCar.nitro_lvl < nitro_upgrade.Length) {
					JCar.credits = JCar.credits - (int) (nitro_upgrade[JCar.nitro_lvl] * mnozh_shop[current_car_id]);
					JCar.nitro_lvl++;
					PlayerPrefs.SetInt("Car" + current_car_id + ".Nitro", JCar.nitro_lvl);
					UpgradeShop();
				}
			break;
			case "up_gun_buy":
				if (JCar.gun_lvl < gun_upgrade.Length) {
					JCar.credits = JCar.credits - (int) (gun_upgrade[JCar.gun_lvl] * mnozh_shop[current_car_id]);
					JCar.gun_lvl++;
					PlayerPrefs.SetInt("Car" + current_car_id + ".Gun", JCar.gun_lvl);
					UpgradeShop();
				}
			break;
		}
	}

	public void AnalyticsForUpgrade( string name, int level ) {
		string car_name = GetCarNameByID(current_car_id) + "=upgrade" + level;
		TalriNix.SDK.ForwardClasses.Analytics.Track(name, car_name);
	}

	/// <summary>
	/// Names used only in analytics values; unknown ids give an empty string.
	/// </summary>
	public string GetCarNameByID( int car_id ) {
		switch (car_id) {
			case 0:
				return "Redneck";
			case 1:
				return "Hunter";
			case 2:
				return "Buggy";
			case 3:
				return "Sledge";
			case 4:
				return "Harvester";
			case 5:
				return "Modular";
			default:
				return string.Empty;
		}
	}

	public enum Fade{
		In, Out
	};

	public void FadeVoid( AudioSource _audio, float timer, Fade fadeType ) {
		StartCoroutine(FadeAudio(_audio, timer, fadeType));
	}

	/// <summary>
	/// Moves the volume from 0 to 0.7 (fade in, which also starts playback) or from the current
	/// volume to 0 (fade out, then pause), with progress rising by deltaTime/timer per frame: a 5 s
	/// timer advances 0.2 each second. At time scale 0 deltaTime is 0, so the fade does not
	/// advance.
	/// </summary>
	private IEnumerator FadeAudio( AudioSource _audio, float timer, Fade fadeType ) {
		isFade = true;
		float start = fadeType == Fade.In ? 0f : _audio.volume;
		float end = fadeType == Fade.In ? 0.7f : 0f;
		float i = 0f;
		float step = 1f / timer;
		if (fadeType == Fade.In) {
			_audio.Play();
		}
		while (i <= 1f) {
			i += step * Time.deltaTime;
			_audio.volume = Mathf.Lerp(start, end, i);
			yield return new WaitForSeconds(step * Time.deltaTime);
		}
		if (fadeType == Fade.Out) {
			_audio.Pause();
		}
		isFade = false;
	}

	/// <summary>
	/// Counts down on the loading screen: 5 while 0 ≤ dt &lt; 1, down to 0 while 5 ≤ dt &lt; 6,
	/// after which the labels keep their last text until blockEscape clears.
	/// </summary>
	void DrawTimer() {
		if (blockEscape) {
			dt += Time.deltaTime;
			if (dt < 6) {
				if ((_lang == "Russian") || (_lang == "Ukrainian")) {
					timer_loading1.text = (5 - (int) dt).ToString() + " сек";
				}else {
					timer_loading1.text = (5 - (int) dt).ToString() + " sec";
				}
				timer_loading.text = DoTranslate("SPEC_1") + "\n" + DoTranslate("SPEC_2") + "\n" + DoTranslate("SPEC_3");
			}
		}else {
			dt = 0;
		}
	}

    /// <summary>
    /// Adds free coins and raises Limit by any overflow above MaxCoins, like StartDonate, without
    /// saving the balance.
    /// </summary>
    public void FreeDonate(int free_coins)
    {
        JCar.credits += free_coins;
        if (JCar.credits > MaxCoins())
        {
            int prev_sum = PlayerPrefs.GetInt("Limit");
            PlayerPrefs.SetInt("Limit", prev_sum + (JCar.credits) - MaxCoins());
        }

    }

	/// <summary>
	/// Track select has one button in row 1, the five track buttons in row 2 and one in row 3,
	/// starting on row 1.
	/// </summary>
	private void JbReturnToSelectMap() {
		ClearJLvls();
		jblvl1.Add(all_jb[16]);
		jblvl2.Add(all_jb[17]);
		jblvl2.Add(all_jb[18]);
		jblvl2.Add(all_jb[19]);
		jblvl2.Add(all_jb[20]);
		jblvl2.Add(all_jb[21]);
		jblvl3.Add(all_jb[22]);
		max_lvl = 3;
		SelectFirstJB(0, 1);
	}
}
