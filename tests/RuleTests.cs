/*
 * Calls the game's classes directly in the test process, not through the host, so their static
 * state outlives each test. Fresh resets Player, points PlayerPrefs at a new empty file and
 * replaces the settings table before a test runs. Each test then drives one rule as its caller
 * would: the ini and settings parsers, store message splitting, ad banner layout, purchase
 * callbacks, payment jobs, SDK start-up, the fullscreen bridge, offer-wall coins and credits
 * scrolling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Threads;
using TalriNix.SDK.ForwardClasses;
using TalriNix.SDK.UnitySDK;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>The rules the jobs rest on, called as their callers call them.</summary>
	public class RuleTests
	{
		static void Fresh(params string[] settings)
		{
			Player.Reset();
			PlayerPrefs.path = Path.Combine(Dir(), "prefs.txt");
			PlayerPrefs.Reload();
			UserProperties.htUserProperties = new Dictionary<string, string>();
			// Each entry is split at '=' and only the first two pieces are kept, so a value can't
			// hold '='.
			foreach (string kv in settings) UserProperties.htUserProperties[kv.Split('=')[0]] = kv.Split('=')[1];
		}

		[Fact]
		public void IniParserMatchesSectionsWithoutCaseAndKeepsEqualsInValues()
		{
			string dir = Dir();
			// A ';' line is a comment. Only the first '=' splits a key from its value.
			File.WriteAllText(Path.Combine(dir, "localization.txt"), "; texts\n[ENGLISH]\nA=one = two\nB=b\n[Russian]\nA=odin\n");
			Resources.path = dir;
			IniParser ini = new IniParser();
			Assert.Equal(new[] { "ENGLISH", "Russian" }, ini.EnumSections());
			// Sections are found without regard to case, so English finds ENGLISH.
			Assert.Equal(new[] { "A", "B" }, ini.EnumSection("English"));
			Assert.Equal("one = two", ini.GetSetting("english", "A"));
			Assert.Equal("odin", ini.GetSetting("RUSSIAN", "A"));
			// An unknown section gives an empty list, and an unknown key gives null.
			Assert.Empty(ini.EnumSection("German"));
			Assert.Null(ini.GetSetting("ENGLISH", "C"));
		}

		[Fact]
		public void SettingsSplitAtTheFirstColonSpaceAndRefuseDuplicates()
		{
			string file = Path.Combine(Dir(), "s.txt");
			// URL splits at the first ": " and keeps the later ": " in its value. The empty value
			// and the line without a colon are dropped.
			File.WriteAllText(file, "URL: http://a: b\nempty: \nno colon\nkey: value\n");
			var settings = UserProperties.getSettings(file);
			Assert.Equal("http://a: b", settings["URL"]);
			Assert.Equal("value", settings["key"]);
			Assert.False(settings.ContainsKey("empty"));
			Assert.Equal(2, settings.Count);
			File.WriteAllText(file, "key: a\nkey: b\n");
			// A repeated key makes the whole file fail, and so does a null path.
			Assert.Null(UserProperties.getSettings(file));
			Assert.Null(UserProperties.getSettings(null));
		}

		[Fact]
		public void LanlazoMessagesSplitTheirBuffersIntoEvents()
		{
			Fresh();
			LanlazoManager manager = new GameObject("LanlazoAndroidObject").AddComponent<LanlazoManager>();
			var got = new List<string>();
			manager.grantSku += (data, signature) => got.Add("sku " + data + "|" + signature);
			manager.grantCredits += (data, signature) => got.Add("credits " + data + "|" + signature);
			manager.onLanlazoClosed += (code, details) => got.Add("closed " + code + "|" + details);
			// Each message is one string split at ":::". Fields beyond the second are ignored.
			manager.gameObject.SendMessage("grantSkuMessage", "{\"amount\":\"5\"}:::sig");
			manager.gameObject.SendMessage("grantCreditsMessage", "100:::s1:::extra");
			manager.gameObject.SendMessage("onLanlazoClosedMessage", "2:::back");
			manager.gameObject.SendMessage("onLanlazoClosedMessage", "x:::");
			// Close code 2 maps to UNAVAILABLE, and the unreadable code x falls back to 0.
			Assert.Equal(new[] { "sku {\"amount\":\"5\"}|sig", "credits 100|s1", "closed UNAVAILABLE|back", "closed 0|" }, got);
			// Without the delimiter the split yields one piece, so reading the second one throws.
			Assert.Throws<IndexOutOfRangeException>(() => manager.grantSkuMessage("no delimiter"));
		}

		[Fact]
		public void ServerAdXmlGivesBannersWithRegionsAndTheBannerSlidesIn()
		{
			Fresh("PORT_ID=7", "GAME_ID=g1", "PROD_ID=p", "PROV_ID=v", "version=1.2", "en_lang_names=English,Russian", "lang_list=en,ru");
			string xml = "<slideshow width=\"300\" height=\"100\"><region x=\"1\"/><slide banner_id=\"b1\" link=\"l1\" src=\"s1\">"
				+ "<region x=\"10\" y=\"5\" width=\"50\" height=\"20\" id=\"r\"/></slide><slide banner_id=\"b2\"/></slideshow>";
			// The region directly under slideshow belongs to no slide and is dropped. b2 has no
			// regions.
			var ad = new ServerADUnity(xml, (int) ServerAD.Align.CENTER, 0);
			Assert.Equal(300, ad.mWidth);
			Assert.Equal(new[] { "b1", "b2" }, ad.NeedBanners.ConvertAll(b => b.baner_id));
			Assert.Single(ad.NeedBanners[0].Regions);
			Assert.Empty(ad.NeedBanners[1].Regions);

			ad.AnimationTime = 1.5f;
			Rect half = ad.GetBound(0);
			// Centred, a 300-wide banner on the 800-wide screen sits at x (800 - 300) / 2 = 250.
			// At time 1.5 it is half slid in: y is -50, half its 100 height.
			Assert.Equal(new[] { 250f, -50f }, new[] { half.x, half.y });
			ad.AnimationTime = 4f;
			Assert.Equal(0f, ad.GetBound(0).y);
			// The region's x of 10 is added to the banner's 250.
			Assert.Equal(260f, ad.NeedBanners[0].Regions[0].GetBound(ad.GetBound(0)).x);
			ad.PrevDrawBannerIndex = 1;
			// Choosing another banner restarts the slide-in from time 0.
			Assert.Equal(0f, ad.AnimationTime);

			// Left alignment puts the banner at x 0.
			Assert.Equal(0f, new ServerADUnity(xml, (int) ServerAD.Align.LEFT, 1) { AnimationTime = 0 }.GetBound(1).x);
			Assert.Equal("http://ads.example/external/api/get_slideshow/?port=7&game_id=g1&prod=p&prov=v&width=800&height=480"
				+ "&game_version=1.2&api_version=2&lang=en", ServerADUnity.GetBannerUrl(0));
			Assert.Equal("ru", ServerADUnity.ToLowLang(SystemLanguage.Russian));
			// Null xml gives no banner list.
			Assert.Null(new ServerADUnity(null, 0, 0).NeedBanners);
		}

		[Fact]
		public void PurchaseResultsCountOnlyWhenDoneAndOpenAllForProductThree()
		{
			Fresh();
			// Without the IsWildtangent setting, a finished purchase stores nothing.
			Menu.BuyChallBack(1, ProfileManager.PurchaseStates.DONE, null);
			Assert.False(PlayerPrefs.HasKey("DonateCoinsPref"));

			Fresh("IsWildtangent=0");
			Menu.BuyChallBack(1, ProfileManager.PurchaseStates.PURCHASE_STATE_CANCELED, null);
			Assert.False(PlayerPrefs.HasKey("DonateCoinsPref"));
			Menu.BuyChallBack(1, ProfileManager.PurchaseStates.DONE, null);
			// With IsWildtangent set to 0, only DONE stores the product's coin amount from
			// donate_table.
			Assert.Equal(Menu.donate_table[1], PlayerPrefs.GetInt("DonateCoinsPref"));
			Assert.Equal(329, PlayerPrefs.GetInt("other_key"));
			Menu.BuyChallBack(3, ProfileManager.PurchaseStates.DONE, null);
			Assert.Equal(666, PlayerPrefs.GetInt("open_all"));
			// Product 3 stores open_all and flags the menu for an update.
			Assert.True(Menu.NeedUpdate);

			Banners.gameState = Banners.state.DonateMenu;
			Menu.BuyLockScreen(2, ProfileManager.PurchaseStates.PURCHASE_STATE_CANCELED, null);
			// A cancelled lock-screen buy returns to the garage and leaves the pending coins as
			// they were.
			Assert.Equal(Banners.state.garage, Banners.gameState);
			Assert.Equal(Menu.donate_table[1], PlayerPrefs.GetInt("DonateCoinsPref"));
		}

		[Fact]
		public void GamesurePurchaseCreditsOnlyWhenPaid()
		{
			Fresh();
			foreach (bool paid in new[] { false, true })
			{
				if (paid) Assets.Scripts.GSsdk.GsSdk.Pay();
				var credited = new List<int>();
				var job = new GSPaymentJob { IdCoins = 2, Sku = "coins3", PurchaseCallbackAction = credited.Add };
				job.Start();
				// Update is polled until the job reports done. The callback receives IdCoins only
				// after Pay has run.
				while (!job.Update()) { }
				Assert.Equal(paid ? new[] { 2 } : new int[0], credited);
			}
		}

		[Fact]
		public void CoreCmpLoadsTheSettingsAndHandsDrawCmpItsParameters()
		{
			Fresh();
			string file = Settings("Wap_Java: 1");
			Application.streamingAssetsPath = Path.GetDirectoryName(file);
			// When added, CoreCmp reads its settings file under this name from the streaming
			// assets folder.
			File.Move(file, Path.Combine(Application.streamingAssetsPath, TalriNix.SDK.Components.CoreCmp.SETTINGS_FILE));
			GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(DrawCmp));
			cam.AddComponent<TalriNix.SDK.Components.CoreCmp>();
			Assert.Equal("1", TalriNix.SDK.Properties.Get("Wap_Java", "0"));
			// A key absent from the file returns the given default.
			Assert.Equal("none", TalriNix.SDK.Properties.Get("OGURY", "none"));
			Assert.True(TalriNix.SDK.Components.CoreCmp.ServerPropertyLoaded);
			// DrawCmp's CanInit flag is private, so it is read through reflection.
			Assert.True((bool) typeof(DrawCmp).GetField("CanInit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cam.GetComponent<DrawCmp>()));
		}

		[Fact]
		public void MoneyTapAsksTheBridgeForAFullscreenThatNeverLoadsOffDevice()
		{
			Fresh();
			new GameObject("MoneyTap", typeof(AdsSdk), typeof(MoneyTap));
			// One frame lets MoneyTap register the loaded callback with the bridge.
			Player.Frame();
			Assert.NotNull(MoneyTap.adsSdk.sdk.Fullscreen_OnBannerLoaded);
			MoneyTap.ShowFullscreen();
			MoneyTap.adsSdk.sdk.Fullscreen_OnBannerLoaded();
			// Even after the loaded callback runs, no fullscreen is ready off device.
			Assert.False(MoneyTap.adsSdk.sdk.FullscreenIsReady());
		}

		[Fact]
		public void OfferWallCoinsAreTruncatedAndTheExcessGoesToLimit()
		{
			Fresh();
			JCar.credits = 900;
			Menu.max_coins = 1000;
			var wall = new GameObject("SponsorPay").AddComponent<SponsorPayZD>();
			// 150.7 is truncated to 150. 900 + 150 = 1050 passes the 1000 cap by 50, and that 50
			// goes to Limit.
			wall.OnSPDeltaOfCoinsReceived(150.7, "t1");
			Assert.Equal(1050, JCar.credits);
			Assert.Equal(50, PlayerPrefs.GetInt("Limit"));
			Assert.True(Menu.CoinsOnly);
			wall.OnSPDeltaOfCoinsReceived(100, "t2");
			// Limit grows by the full 100, to 150.
			Assert.Equal(150, PlayerPrefs.GetInt("Limit"));
		}

		[Fact]
		public void CreditsMoveAlongTheirHeightOnNarrowScreensAndStopWhenTheMouseIsUp()
		{
			Fresh();
			GameObject strip = new GameObject("credits_strip", typeof(AboutScroll));
			strip.transform.localPosition = new Vector3(-5, -3, 0);
			// Mouse input replaces touch, on a screen narrower than the 800 restored below.
			Menu.isTouch = false;
			Screen.width = 480;
			try
			{
				Input.mouseHeld = true;
				Input.axes["Mouse Y"] = 1;
				Player.Frame();
				Input.mouseHeld = false;
				Player.Frame();
				Player.Frame();
				// One held frame and two released frames move the strip from -3 to -2.4. Once the
				// mouse is up, it stays there.
				Assert.Equal(-2.4f, strip.transform.localPosition.y, 3);
			}
			finally
			{
				// These statics outlive the test, so they are put back even when an assertion
				// fails.
				Menu.isTouch = true;
				Screen.width = 800;
			}
		}
	}
}
