// The scenes that Unity's editor would hold, built in code: what each scene contains, the names
// that the scripts look up, and the inspector values, kept in this one place. Missing art is a
// blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.JoystickScripts;
using TalriNix.SDK.Components;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Register maps scene numbers to builder methods. BuildMenu makes the menu's objects from
	/// Layout and Hidden, adds the scripts to the camera, and uses Fill to point the scripts'
	/// public fields at those objects by name. The named map it leaves behind is what Find, Windows
	/// and Shown read when Program asks for objects or prints what is on screen. Prefabs go under
	/// one holder that survives scene loads.
	/// </summary>
	public static class Scenes
	{
		/// <summary>Parents and their children under the menu camera; a name is made once.</summary>
		static readonly string[] Layout = {
			"main_menu: main_start main_info main_options main_vk main_fb main_twitter main_rss options_group info_group",
			"options_group: main_sound main_music main_reset disable_sound disable_music tr_reset_profile",
			"info_group: main_credits main_achieves main_rating tr_credits",
			"select_track: track_strip select_back select_mode select_grand_total tr_game_mode",
			"track_strip: select_tutorial select_desert select_forest select_bagdad select_final select_field tr_tutorial",
			"unblock_level: unblock_ok unblock_cancel tr_unblock_level",
			"upgrades_icon: up_back donate up_go up_paint up_prev_car up_next_car buy_car buy_skin lock up_engine_buy up_wheels_buy up_fuel_buy up_saw_buy up_nitro_buy up_gun_buy"
				+ " up_car_name up_car_cost your_credits buy_engine buy_wheels buy_fuel buy_saw buy_nitro buy_gun harv_hint_module fuel_panel bottom_buttons_standart tr_buy tr_don_item_text",
			"harv_hint_module: tr_harv_module_text",
			"fuel_panel: up_buy_global_fuel fuel_bar_line fuel_timer",
			"fuel_buy_window: buy_fuel_cancel fuel_buy_block_bottom fuel_global_label fuel_car_label tr_fuel_info_title tr_fuel_global tr_fuel_car tr_fuel_station tr_global_fuel_count",
			"fuel_buy_block_bottom: buy_global_fuel_1 buy_global_fuel_2 buy_global_fuel_3",
			"fuel_low_window: fuel_low_buy fuel_low_go fuel_low_cancel fuel_low_text fuel_low_fuel_count fuel_low_price tr_fuel_low_title tr_fuel_low_buy_text tr_fuel_low_go_text",
			"confirm_window: shop_ok shop_cancel shop_item_title shop_item_cost",
			"pre_donate_window: pre_donate_ok pre_donate_cancel tr_pre_donate",
			"select_car_skin: skin_default skin_pro skin_arrow_0 skin_arrow_1 tr_skin_title",
			"window_lock_car: close_car_ok title_lock_car",
			"upgrades_icon: tutorial_garage",
			"tutorial_garage: tr_tutorial_garage tr_tutorial_garage_2",
			"donate_window: donate_cancel tmzp_giftcenter donate_lines_android donate_lines_iOS",
			"donate_lines_android: don_ok_all_android don_ok_2_android don_ok_1_android don_ok_0_android don_ok_3_android don_ok_Thumz_android don_ok_4_android don_ok_adv"
				+ " tr_donate_all tr_donate_free tr_lanlazoTM",
			"donate_lines_iOS: don_ok_3_ios don_ok_2_ios don_ok_1_ios don_ok_0_ios don_adv_ios don_free_coins tr_donate_adv_ios tr_donate_free_Ios",
			"reset_carier: res_ok res_cancel",
			"achievements: ach_cancel butt_share stats_rank tr_stats tr_rank_text achievements_left_center",
			"share_window: share_vk share_fb share_twitter share_cancel",
			"rating: rating_exit rating_left rating_right rating_title rating_positon rating_nickname rating_scores tr_rating_header_nickname tr_rating_header_scores",
			"credits: c_exit credits_strip",
			"credits_strip: tr_c_version tr_c_programmer tr_c_art tr_c_producing tr_c_music tr_c_sounds tr_c_testing tr_c_thanks tr_c_porting",
			"exit: exit_ok exit_cancel tr_exit_title",
			"jb_help: jhelp_ok tutorialObj",
			"pause: p_continue p_sound p_music p_exit p_text_sound p_text_music pause_group_top pause_group_bottom tr_pause tr_exit tr_continue_",
			"complete: day_garage restart complete_points level_complete_group complete_stars complete_stars_tutorial complete_group_top complete_group_bottom"
				+ " distance kills total finish_zombies tr_results tr_distance tr_kills tr_coins tr_points",
			"final_window: f_exit tr_final_text tr_final_title",
			"main_menu_loading: menu_loading tr_loading",
			"gameplay_butons: butt_accel butt_fire butt_pause butt_nitro speed_text gui_ammo fire_armor_image lamp dist_car dist_progress arrow_1 arrow_2",
			"LoadingAmazon: LoadingAmazonTextMesh",
			"LanlazoSplash: close_LanlazoSplash LanlazoSplashText",
			"go_to_next: timer_loading timer_loading1",
		};

		/// <summary>What a finger can tap: every button that Menu.ClickButton knows.</summary>
		static readonly HashSet<string> Buttons = new HashSet<string>((
			"main_start main_info main_options main_vk main_fb main_twitter main_rss main_sound main_music main_reset main_credits main_achieves main_rating"
			+ " select_back select_tutorial select_desert select_forest select_bagdad select_final select_field unblock_ok unblock_cancel"
			+ " up_back donate up_go up_paint up_prev_car up_next_car buy_car buy_skin lock up_engine_buy up_wheels_buy up_fuel_buy up_saw_buy up_nitro_buy up_gun_buy"
			+ " up_buy_global_fuel buy_fuel_cancel buy_global_fuel_1 buy_global_fuel_2 buy_global_fuel_3 fuel_low_buy fuel_low_go fuel_low_cancel"
			+ " shop_ok shop_cancel pre_donate_ok pre_donate_cancel skin_default skin_pro close_car_ok donate_cancel tmzp_giftcenter"
			+ " don_ok_all_android don_ok_2_android don_ok_1_android don_ok_0_android don_ok_3_android don_ok_Thumz_android don_ok_4_android don_ok_adv"
			+ " don_ok_3_ios don_ok_2_ios don_ok_1_ios don_ok_0_ios don_adv_ios don_free_coins res_ok res_cancel ach_cancel butt_share"
			+ " share_vk share_fb share_twitter share_cancel rating_exit rating_left rating_right c_exit exit_ok exit_cancel jhelp_ok"
			+ " p_continue p_sound p_music p_exit day_garage restart f_exit go_to_next LoadingAmazon close_LanlazoSplash").Split(' '));

		/// <summary>Windows that the scene holds hidden until the menu opens them.</summary>
		static readonly string[] Hidden = (
			"select_track unblock_level upgrades_icon fuel_buy_window fuel_low_window confirm_window pre_donate_window select_car_skin window_lock_car"
			+ " tutorial_garage donate_window reset_carier achievements share_window rating credits exit jb_help pause complete final_window main_menu_bg"
			+ " main_menu_loading gameplay_butons LoadingAmazon LanlazoSplash go_to_next bg_to_next tutorial_bg jb_cursor").Split(' ');

		/// <summary>Menu fields whose objects go by another name, or arrays by their names.</summary>
		static readonly Dictionary<string, string> MenuNames = new Dictionary<string, string> {
			{ "upgrades", "upgrades_icon" }, { "reset_window", "reset_carier" }, { "rating_window", "rating" }, { "credits_window", "credits" },
			{ "popup_jb_msg", "jb_help" }, { "exit_window", "exit" }, { "buy_car_button", "buy_car" }, { "buy_skin_button", "buy_skin" },
			{ "up_paint_butt", "up_paint" }, { "left_arrow", "up_prev_car" }, { "right_arrow", "up_next_car" }, { "button_to_garage", "day_garage" },
			{ "button_restart", "restart" }, { "lock_button", "lock" }, { "ok_lock_car", "close_car_ok" }, { "DonateButton", "donate" },
			{ "donate_button", "donate" }, { "RssButton", "main_rss" }, { "FbButton", "main_fb" }, { "TwButton", "main_twitter" }, { "VKButton", "main_vk" },
			{ "tutorial_garage_item", "up_wheels_buy" }, { "skin_arrows", "skin_arrow_0 skin_arrow_1" },
			{ "don_buttons", "don_ok_all_android don_ok_2_android don_ok_1_android don_ok_0_android don_ok_3_android don_ok_Thumz_android don_ok_4_android" },
			{ "don_ios_buttons", "don_ok_3_ios don_ok_2_ios don_ok_1_ios don_ok_0_ios don_adv_ios don_free_coins" },
			{ "track_scroll", "track_strip" }, { "about_scroll", "credits_strip" },
			{ "instance_projector", "" }, { "last_window", "main_menu" }, { "SDKServerADObj", "SDKServerAD" },
			{ "AmazonSdk", "" }, { "banner", "" }, { "TrialPayCMP", "" }, { "SuperSonic", "" }, { "jb_cursor", "jb_cursor" },
			{ "prefab_cars", "" }, { "prefab_hints", "" }, { "prefab_hints_tutorial", "" }, { "prefab_blood", "" }, { "prefab_garage", "" }, { "projector", "" },
			{ "prefabs_zombie_parts1", "" }, { "prefabs_zombie_parts2", "" }, { "prefabs_zombie_parts3", "" }, { "prefabs_expl", "" }, { "prefabs_box", "" },
			{ "birds_prefab", "" }, { "sounds", "" },
			// The gamepad's rows: index i of all_jb is the i-th name.
			{ "all_jb", "main_start main_fb main_twitter main_rss main_info main_options main_reset main_sound main_music main_credits main_achieves main_rating"
				+ " res_ok res_cancel ach_cancel rating_exit select_tutorial select_desert select_forest select_bagdad select_final select_field select_back"
				+ " up_back donate up_go up_paint up_gun_buy up_engine_buy up_prev_car up_next_car up_wheels_buy up_fuel_buy up_saw_buy up_nitro_buy"
				+ " pre_donate_ok pre_donate_cancel shop_ok shop_cancel c_exit donate_cancel don_ok_0_android don_ok_1_android don_ok_2_android don_ok_all_android"
				+ " don_ok_3_android p_continue p_sound p_music p_exit butt_share share_vk share_fb share_twitter share_cancel day_garage skin_default skin_pro"
				+ " f_exit jhelp_ok main_vk rating_left rating_right restart buy_car don_ok_Thumz_android buy_skin don_ok_4_android exit_ok exit_cancel"
				+ " buy_fuel_cancel buy_global_fuel_3 buy_global_fuel_2 buy_global_fuel_1 fuel_low_go fuel_low_cancel fuel_low_buy up_buy_global_fuel unblock_ok unblock_cancel" },
		};

		/// <summary>Lengths of the arrays whose elements are named field_i.</summary>
		static readonly Dictionary<string, int> Counts = new Dictionary<string, int> {
			{ "achievements_text", 6 }, { "stats_text", 6 }, { "achievements_mat", 6 }, { "select_tracks_money", 8 }, { "select_tracks_locks", 8 },
			{ "select_tracks_stars_go", 8 }, { "bar_engine", 3 }, { "bar_wheels", 3 }, { "bar_fuel", 4 }, { "bar_nitro", 4 }, { "bar_gun", 3 },
			{ "achieves", 6 }, { "achieves_prize", 6 }, { "stats_table", 6 }, { "fuel_buy_labels", 3 }, { "donate_ios_x_price", 4 }, { "donate_x", 3 },
		};

		/// <summary>Where the arrays' elements and the labels that no layout line places are shown.</summary>
		static readonly Dictionary<string, string> Places = new Dictionary<string, string> {
			{ "achievements_text", "achievements" }, { "stats_text", "achievements" }, { "achievements_mat", "achievements" }, { "achieves", "achievements" },
			{ "achieves_prize", "achievements" }, { "stats_table", "achievements" }, { "tr_stats_", "achievements" }, { "select_tracks_", "track_strip" },
			{ "bar_", "upgrades_icon" }, { "mat_icon_", "upgrades_icon" }, { "fuel_buy_labels", "fuel_buy_block_bottom" }, { "donate_ios_x_price", "donate_lines_iOS" },
			{ "donate_x", "donate_lines_android" }, { "renderer_", "gameplay_butons" },
		};

		/// <summary>The scene's inspector values.</summary>
		static void MenuValues(Menu m)
		{
			m.game_version = "1.0";
			m.car_names = new[] { "Redneck", "Hunter", "Buggy", "Sledge", "Harvester", "Modular" };
			// Indices line up with car_names: Redneck costs 0 and Modular 20000.
			m.cars_price = new[] { 0, 4000, 9000, 13000, 16000, 20000 };
			// Six entries, one per car in car_names.
			m.mnozh_shop = new[] { 1f, 1.5f, 2f, 2.5f, 3f, 3.5f };
			m.engine_upgrade = new[] { 300, 900 };
			m.wheels_upgrade = new[] { 250, 800 };
			m.fuel_upgrade = new[] { 200, 600, 1200 };
			m.saw_upgrade = new[] { 500 };
			m.nitro_upgrade = new[] { 300, 600, 900, 1500 };
			m.gun_upgrade = new[] { 400, 900, 1600 };
			m.gun_ammos = new[] { 0, 20, 30, 40, 50, 60 };
			m.fuel_buy_table = new[] { 1, 10, 25 };
			// Points are in falling order, ending at 0.
			m.stats_rank_points = new[] { 3000, 1000, 300, 50, 0 };
			// Six flags, all false.
			m.achievements_status = new bool[6];
			m.rating_max = 1;
			m.color_normal = Color.white;
			m.selected_color_light = new Color(0.6f, 0.8f, 1f, 1f);
			m.renderer_color_white = Color.white;
			m.renderer_color_red = Color.red;
			m.renderer_color_grey = new Color(0.5f, 0.5f, 0.5f, 1f);
			// Each Blank call gives numbered 1x1 textures, for example nitro0 to nitro5.
			m.icons_nitro = Blank("nitro", 6); m.icons_gun = Blank("gun", 6); m.icons_otval = Blank("otval", 6); m.icons_wheels = Blank("wheels", 9);
			m.select_tracks_stars = Blank("stars", 4); m.tutorial_imgs = Blank("help", 2);
			m.bar_a = new Material { name = "bar_a" }; m.bar_na = new Material { name = "bar_na" }; m.tutorialImg = new Material();
		}

		/// <summary>
		/// Makes n textures named name plus index; Blank("stars", 4) gives stars0, stars1, stars2
		/// and stars3.
		/// </summary>
		static Texture[] Blank(string name, int n) { return Enumerable.Range(0, n).Select(i => (Texture) new Texture2D(1, 1) { name = name + i }).ToArray(); }

		/// <summary>
		/// The prefab holder is created on first use by Prefab, and Register sets it back to null
		/// so the next prefab makes a new holder.
		/// </summary>
		static GameObject prefabs;
		/// <summary>
		/// Maps names to menu objects and is rebuilt by each BuildMenu. It stays null until the
		/// menu is first built, which Windows, Shown and Find check for.
		/// </summary>
		static Dictionary<string, GameObject> named;
		/// <summary>
		/// Counter that gives each button its own x position; BuildMenu sets it back to 0.
		/// </summary>
		static int nextButton;

		public static void Register()
		{
			prefabs = null;
			// Scene 0 holds only a camera and the NextScene script.
			Player.RegisterScene(0, "splash", () => { Camera("Main Camera"); new GameObject("splash").AddComponent<NextScene>(); });
			// Scene 1 is the menu.
			Player.RegisterScene(1, "logo", BuildMenu);
			Player.RegisterScene(2, "garage", () => Prop("garage"));
			// Scenes 3 to 7, five in all, use the same track builder.
			for (int level = 3; level <= 7; level++) Player.RegisterScene(level, "track" + level, BuildTrack);
		}

		static GameObject Camera(string name)
		{
			// The MainCamera tag is what lets Camera.main, used by Tap and BuildTrack, find this
			// camera. It sits at z -10.
			GameObject go = new GameObject(name, typeof(Camera)) { tag = "MainCamera" };
			go.transform.position = new Vector3(0, 0, -10);
			return go;
		}

		/// <summary>A named object of the menu, made under its parent the first time it is named.</summary>
		static GameObject Named(string name, Transform parent)
		{
			GameObject go;
			// An object that already exists is returned as is, and the parent passed in is
			// ignored, so the first placement wins. For example, upgrades_icon appears in two
			// Layout lines, and the second line only adds tutorial_garage under it.
			if (named.TryGetValue(name, out go)) return go;
			go = new GameObject(name);
			// Every menu object gets a MeshRenderer, so Shown can always read its material.
			go.AddComponent<MeshRenderer>();
			go.transform.SetParent(parent);
			if (Buttons.Contains(name))
			{
				// Each button has its own place on the screen, so a finger on it meets it alone.
				go.layer = 12;
				go.AddComponent<BoxCollider>();
				// The counter is incremented before the multiply, so the first button sits at x
				// 20, the second at 40, and so on.
				go.transform.position = new Vector3(20 * ++nextButton, 0, 0);
			}
			named[name] = go;
			return go;
		}

		static void BuildMenu()
		{
			// The map starts empty on every build, so objects from an earlier menu build are never
			// reused.
			named = new Dictionary<string, GameObject>();
			nextButton = 0;
			GameObject cam = Camera("Main Camera");
			Transform root = cam.transform;
			foreach (string line in Layout)
			{
				// Each Layout line reads "parent: children". A parent already made as a child
				// keeps its place; for example, options_group is first made under main_menu.
				string[] parts = line.Split(':');
				GameObject parent = Named(parts[0].Trim(), root);
				foreach (string child in parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Named(child, parent.transform);
			}
			// Hidden names that no Layout line placed, such as main_menu_bg, bg_to_next,
			// tutorial_bg and jb_cursor, are made here directly under the camera. Every Hidden
			// object is then switched off.
			foreach (string name in Hidden) Named(name, root).SetActive(false);
			Named("track_strip", root).AddComponent<TrackScroll>();
			Named("credits_strip", root).AddComponent<AboutScroll>();
			Named("rating", root).AddComponent<RatingScroll>();
			Named("jb_cursor", root).AddComponent<JBCursorControl>();

			Menu menu = cam.AddComponent<Menu>();
			cam.AddComponent<JoysticController>();
			cam.AddComponent<CoreCmp>();
			cam.AddComponent<DrawCmp>();
			Translate translate = cam.AddComponent<Translate>();
			SDKMain sdk = cam.AddComponent<SDKMain>();
			// The plain values are set first; Fill only touches fields whose type is GameObject or
			// a Component.
			MenuValues(menu);
			Fill(menu, MenuNames, "", root);
			// The tr_ prefix makes the default object names for TextMesh fields and for array
			// elements tr_field and tr_field_i. The overrides listed here keep their own names.
			Fill(translate, new Dictionary<string, string> {
				{ "vkontakte_button", "main_vk" }, { "facebook_button", "main_fb" }, { "twitter_button", "main_twitter" }, { "vkontakte_button_share", "share_vk" },
				{ "rss_button", "main_rss" }, { "menu_loading", "menu_loading" }, { "LanlazoSplashText", "LanlazoSplashText" },
			}, "tr_", root);
			translate.menu = menu;
			// The index lookup works because rating is in Hidden and was made above.
			named["rating"].GetComponent<RatingScroll>().menu = menu;

			// The plug-ins' objects stay with the menu, so that their callbacks reach it in every scene.
			GameObject lanlazo = new GameObject("LanlazoAndroidObject", typeof(LanlazoManager));
			lanlazo.transform.SetParent(root);
			sdk.Lanlazo = lanlazo;
			sdk.ChartBoost = Inactive("ChartBoost", root);
			sdk.SponsorPayGO = Inactive("SponsorPay", root, typeof(SponsorPayZD), typeof(SponsorPayPluginMonoBehaviour));
			menu.AmazonSdk = Inactive("AmazonSdk", root, typeof(GameCircleCMP));
			GameObject banner = new GameObject("StateChanger", typeof(AdMob), typeof(StateChanger));
			// Fill of the menu, through the SDKServerADObj entry in MenuNames, is the only place
			// that makes SDKServerAD. If it is not in named, the indexer throws.
			GameObject serverAd = named["SDKServerAD"];
			// Moved out from under the camera to the top of the scene.
			serverAd.transform.SetParent(null);
			banner.GetComponent<StateChanger>().SDKServerADObj = serverAd;
			menu.banner = banner;
			new GameObject("MoneyTap", typeof(AdsSdk), typeof(MoneyTap));
			menu.TrialPayCMP = new GameObject("TrialPay", typeof(ZDTrialPay));
			menu.TrialPayCMP.transform.SetParent(root);
			menu.SuperSonic = Inactive("SuperSonic", root);
			new GameObject("logo", typeof(MeshRenderer), typeof(main_animation)).GetComponent<main_animation>().time_delitel = 2;
			new GameObject("fps", typeof(GUIText), typeof(FPSCounter), typeof(FPSCmp));

			Prefabs(menu);
		}

		/// <summary>
		/// The object is created with its components and parented first, then switched off.
		/// </summary>
		static GameObject Inactive(string name, Transform parent, params Type[] components)
		{
			GameObject go = new GameObject(name, components);
			go.transform.SetParent(parent);
			go.SetActive(false);
			return go;
		}

		/// <summary>
		/// Points a script's object fields at the named objects: the field's own name, an override,
		/// or for arrays field_0, field_1 ...; a TextMesh, Renderer, Transform or Collider field takes
		/// that component of the object.
		/// </summary>
		static void Fill(MonoBehaviour script, Dictionary<string, string> names, string prefix, Transform root)
		{
			// Only public instance fields are filled; the loop skips private and static fields.
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				// Fields that are not GameObjects or Components, or arrays of them, are left
				// untouched.
				if (!(element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element))) continue;
				// Fields whose type is a script are filled only when names lists them, such as
				// jb_cursor.
				if (element.IsSubclassOf(typeof(MonoBehaviour)) && !names.ContainsKey(f.Name)) continue;
				string list;
				// Without an override, an array field uses prefix+field_i for each i below its
				// Count, for example achievements_text_0 to achievements_text_5. A field missing
				// from Counts gets an empty list and is skipped. A TextMesh field gets the prefix,
				// and any other field uses its own name.
				if (!names.TryGetValue(f.Name, out list))
				{
					int count;
					list = f.FieldType.IsArray
						? string.Join(" ", Enumerable.Range(0, Counts.TryGetValue(f.Name, out count) ? count : 0).Select(i => prefix + f.Name + "_" + i))
						: (element == typeof(TextMesh) ? prefix : "") + f.Name;
				}
				// An empty override, such as prefab_cars or banner, leaves the field for BuildMenu
				// or Prefabs to set.
				if (list == "") continue;
				string[] items = list.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// The array is built with the field's element type, so it can be assigned to a
				// typed array field.
				Array values = Array.CreateInstance(element, items.Length);
				for (int i = 0; i < items.Length; i++)
				{
					// An object made here is placed by PlaceOf; an object that already exists
					// keeps its earlier parent.
					GameObject go = Named(items[i], PlaceOf(f.Name, root));
					values.SetValue(element == typeof(GameObject) ? (object) go : Component(go, element), i);
				}
				// A field that is not an array takes only the first name in the list.
				f.SetValue(script, f.FieldType.IsArray ? values : values.GetValue(0));
			}
		}

		static Transform PlaceOf(string field, Transform root)
		{
			// Returns the parent of the first Places key that the field name starts with. For
			// example, select_tracks_money goes under track_strip and bar_engine under
			// upgrades_icon. Every Places value is a Layout parent, so it exists by the time Fill
			// runs.
			foreach (var p in Places) if (field.StartsWith(p.Key)) return named[p.Value].transform;
			return root;
		}

		static Component Component(GameObject go, Type type)
		{
			// Every object has a Transform, so it is returned without a lookup.
			if (type == typeof(Transform)) return go.transform;
			Component c = go.GetComponent(type);
			// Collider and Renderer are abstract in Unity, so a missing one is added as a
			// BoxCollider or MeshRenderer. Named has already added a MeshRenderer, so Renderer
			// fields find that one.
			if (c == null) c = go.AddComponent(type == typeof(Collider) ? typeof(BoxCollider) : type == typeof(Renderer) ? typeof(MeshRenderer) : type);
			return c;
		}

		/// <summary>Prefabs live under a hidden holder that outlives every scene.</summary>
		static GameObject Prefab(string name, params Type[] components)
		{
			// The holder is switched off, so the prefabs under it are inactive in the hierarchy.
			// DontDestroyOnLoad keeps it when scenes change.
			if (prefabs == null)
			{
				prefabs = new GameObject("prefabs");
				prefabs.SetActive(false);
				UnityEngine.Object.DontDestroyOnLoad(prefabs);
			}
			GameObject go = new GameObject(name, components);
			go.transform.SetParent(prefabs.transform);
			return go;
		}

		static void Prefabs(Menu menu)
		{
			// One car is made for each of the six car names, each tagged Player.
			menu.prefab_cars = menu.car_names.Select(n =>
			{
				GameObject car = Prefab("car_" + n, typeof(MeshRenderer), typeof(AudioSource), typeof(JCar));
				car.tag = "Player";
				return car;
			}).ToArray();
			// Three hint prefabs, each with an objDestructor whose timeToDestruct is set to 2 just
			// below.
			menu.prefab_hints = Enumerable.Range(0, 3).Select(i => Prefab("hint" + i, typeof(TextMesh), typeof(MeshRenderer), typeof(objDestructor))).ToArray();
			foreach (var hint in menu.prefab_hints) hint.GetComponent<objDestructor>().timeToDestruct = 2;
			menu.prefab_hints_tutorial = Prefab("hint_tutorial", typeof(TextMesh));
			menu.prefab_blood = Prefab("blood", typeof(MeshRenderer), typeof(ParticleEmitter), typeof(objDestructor));
			menu.prefabs_expl = Prefab("explosion", typeof(MeshRenderer), typeof(ParticleEmitter), typeof(objDestructor));
			menu.prefabs_zombie_parts1 = Prefab("zombie_parts1", typeof(MeshRenderer));
			menu.prefabs_zombie_parts2 = Prefab("zombie_parts2", typeof(MeshRenderer));
			menu.prefabs_zombie_parts3 = Prefab("zombie_parts3", typeof(MeshRenderer));
			menu.prefabs_box = Prefab("box", typeof(MeshRenderer));
			menu.birds_prefab = Prefab("birds", typeof(MeshRenderer));
			menu.projector = Prefab("projector", typeof(ProjectorFollow));
			menu.prefab_garage = Prefab("garage", typeof(MeshRenderer));
			menu.sounds = Prefab("sounds", typeof(AudioSource), typeof(SoundScript));
			SoundScript s = menu.sounds.GetComponent<SoundScript>();
			// Every AudioClip field of SoundScript gets a clip named after the field, so Look
			// reports sounds by those names.
			foreach (FieldInfo f in typeof(SoundScript).GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(s, new AudioClip { name = f.Name });
		}

		static GameObject Prop(string name, params Type[] components)
		{
			// A MeshRenderer always comes first, followed by the requested components.
			return new GameObject(name, new[] { typeof(MeshRenderer) }.Concat(components).ToArray());
		}

		static GameObject Body(string name, Vector3 at, int layer, params Type[] components)
		{
			// Adds a BoxCollider to the Prop, then sets its position and layer.
			GameObject go = Prop(name, new[] { typeof(BoxCollider) }.Concat(components).ToArray());
			go.transform.position = at;
			go.layer = layer;
			return go;
		}

		/// <summary>A track: ground, zombies and dogs on it, barrels, the finish and the props.</summary>
		static void BuildTrack()
		{
			// The collider is centred at x 50 and is 200 wide, so the ground spans x -50 to 150,
			// with its top at y -0.5.
			Body("ground", new Vector3(50, -1, 0), 10).GetComponent<BoxCollider>().size = new Vector3(200, 1, 20);
			string[] zombies = { "zombie1_low_b", "zombie2_low_b", "zombie3", "zombie_dog" };
			for (int i = 0; i < zombies.Length; i++)
			{
				// The four zombies are placed at x 10, 22, 34 and 46 on layer 13, each with its
				// script switched off.
				GameObject go = Body(zombies[i], new Vector3(10 + 12 * i, 0, 0), 13, typeof(Animation), typeof(Zombie));
				Zombie zombie = go.GetComponent<Zombie>();
				zombie.ztr = go.transform;
				zombie.enabled = false;
			}
			GameObject eggs = Body("zombie_dog_eggs", new Vector3(30, 0, 0), 13, typeof(Animation), typeof(ZombieDogEggs));
			eggs.GetComponent<ZombieDogEggs>().ztr = eggs.transform;
			eggs.GetComponent<ZombieDogEggs>().enabled = false;
			Body("barrel", new Vector3(15, 5, 0), 0, typeof(Rigidbody), typeof(barrel)).GetComponent<barrel>().isMoveBarrel = true;
			Body("box_barrel", new Vector3(25, 5, 0), 0, typeof(Rigidbody), typeof(barrel)).GetComponent<barrel>().isBarrel = false;
			// The finish is a trigger at x 95, well inside the ground.
			Body("finish", new Vector3(95, 0, 0), 0, typeof(FinishTrigger)).GetComponent<BoxCollider>().isTrigger = true;
			Prop("water", typeof(water));
			Prop("background", typeof(bgscroll));
			Prop("ship", typeof(Ship));
			Prop("barn", typeof(RotateBarn));
			GameObject sheet = Prop("fire_sheet", typeof(MeshFilter), typeof(SpriteSheetAnimation));
			SpriteSheetAnimation anim = sheet.GetComponent<SpriteSheetAnimation>();
			// A 256 by 128 sheet cut into 4 by 2 tiles gives 64 by 64 pixels per tile.
			anim.sequence = new Texture2D(256, 128);
			anim.xTiles = 4;
			anim.yTiles = 2;
			GameObject debris = Prop("debris", typeof(objDestructor));
			debris.layer = 18;
			debris.GetComponent<objDestructor>().timeToDestruct = 1;
			Prop("projector", typeof(ProjectorFollow));
			GameObject busBody = Body("bus", new Vector3(60, 0, 0), 0, typeof(Rigidbody), typeof(bus));
			busBody.GetComponent<bus>().bus_go = Prop("bus_wreck");
			GameObject ramp = Prop("jump", typeof(jump));
			ramp.GetComponent<jump>().part_1 = Body("jump_part_1", new Vector3(70, 0, 0), 0, typeof(Rigidbody)).GetComponent<Rigidbody>();
			ramp.GetComponent<jump>().part_2 = Body("jump_part_2", new Vector3(72, 0, 0), 0, typeof(Rigidbody)).GetComponent<Rigidbody>();
			GameObject poser = Prop("speed_panel", typeof(ScreenPoser));
			// Takes whatever camera is tagged MainCamera when the track is built; BuildTrack makes
			// no camera of its own.
			poser.GetComponent<ScreenPoser>().uiCamera = UnityEngine.Camera.main;
			poser.GetComponent<ScreenPoser>().CurPos = ScreenPoser.Position.RightTop;
		}

		/// <summary>Every window of the menu: the layout's parents and the hidden ones.</summary>
		static IEnumerable<string> WindowNames() { return Layout.Select(l => l.Split(':')[0]).Concat(Hidden).Distinct(); }

		/// <summary>The menu's windows that are open now.</summary>
		public static IEnumerable<string> Windows()
		{
			// Returns an empty list before the menu has been built.
			if (named == null) return new string[0];
			// Every window name was created by BuildMenu, so the index lookup finds it. The bool
			// test skips objects that Unity has destroyed.
			return WindowNames().Where(n => named[n] && named[n].activeInHierarchy).ToList();
		}

		/// <summary>Pictures and buttons of the menu on screen now, with their picture where it was set.</summary>
		public static IEnumerable<string> Shown(bool buttons)
		{
			if (named == null) return new string[0];
			var windows = new HashSet<string>(WindowNames());
			// Keeps active objects that are not windows, that match the requested kind by
			// membership in Buttons, and that have no TextMesh. Each is labelled with its
			// texture's name, or its material's name when there is no texture.
			return named.Values.Where(go => go && go.activeInHierarchy && !windows.Contains(go.name) && Buttons.Contains(go.name) == buttons && go.GetComponent<TextMesh>() == null)
				.Select(go => go.name + (go.renderer.material.mainTexture != null ? ":" + go.renderer.material.mainTexture.name : go.renderer.material.name != null ? ":" + go.renderer.material.name : "")).ToList();
		}

		/// <summary>A named object of the menu, if it is still there.</summary>
		public static GameObject Find(string name)
		{
			GameObject go;
			// The bool test turns a destroyed object into null, just like a name that was never
			// made.
			return named != null && named.TryGetValue(name, out go) && go ? go : null;
		}
	}
}
