/*
 * Plays the garage, the store and the fuel station through the host, each test with its own prefs
 * file and sometimes its own settings, then reads back the printed text and the prefs listed by a
 * closing "prefs" command. Play.Line picks the nth output line that starts with a marker, counted
 * from 0, or the last such line when no index is given. Splitting on "scene" gives the text after
 * the nth scene line, which each "show" prints. The table tests at the end check the cap, tank and
 * price figures that the garage tests rely on.
 */
using System;
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>The garage, the store and the fuel station, played through the host.</summary>
	public class GarageTests
	{
		static readonly string[] ToGarage = { "tap main_start", "tap select_desert" };

		[Fact]
		public void UpgradesCarsAndSkinsAreBoughtOnlyWhenConfirmed()
		{
			string prefs = Prefs("Coins=2000");
			// Nine shows follow. In order: arrival, the wheels offer, wheels bought, the engine
			// cancelled and the next car shown, its lock, the skin bought, a second wheels buy,
			// the store offer accepted, and the return to track select.
			string output = Game(null, prefs, "tap main_start", "tap select_desert", "show", "tap up_wheels_buy", "show", "tap shop_ok", "show",
				"tap up_engine_buy", "tap shop_cancel", "tap up_next_car", "show", "tap lock", "show", "tap close_car_ok", "tap up_prev_car",
				"tap up_paint", "tap skin_pro", "tap buy_skin", "tap shop_ok", "show", "tap up_wheels_buy", "show", "tap pre_donate_ok", "show",
				"tap donate_cancel", "tap up_back", "show", "prefs");
			Assert.Contains("tutorial_garage", Line(output, "windows", 0));
			Assert.Contains("text tr_tutorial_garage: Upgrade your wheels first", output);
			Assert.Contains("text shop_item_title: Wheels, 2 lvl", output);
			// This is the third show, after confirming: 2000 less the 250 wheels price leaves
			// 1750, under a cap of 3700.
			Assert.Contains("text your_credits: 1750 / 3700", output.Split("scene")[3]);
			Assert.Contains("bar_wheels_1:bar_a", Line(output, "images", 2));
			Assert.Contains("text buy_engine: 450", output.Split("scene")[4]);
			Assert.Contains("lock", Line(output, "buttons", 3));
			Assert.Contains("text title_lock_car: Finish track 1 to open this car", output);
			// The 1200 skin takes 1750 down to 550. The engine was cancelled, so nothing else was
			// spent.
			Assert.Contains("credits 550", output);
			// 800 for the next wheels is more than 550: the store is offered instead.
			Assert.Contains("pre_donate_window", Line(output, "windows", 6));
			Assert.Contains("donate_window", Line(output, "windows", 7));
			Assert.StartsWith("windows select_track", Line(output, "windows"));
			Assert.Contains("pref Car0.Wheels = 1", output);
			// The cancelled engine purchase writes no pref at all.
			Assert.DoesNotContain("pref Car0.Engine", output);
			Assert.Contains("pref Car0.SkinBought = 1", output);
			Assert.Contains("pref Coins = 550", output);
		}

		[Fact]
		public void CreditsAreCappedByTheLevelAndTheExcessKeptInLimit()
		{
			// Track 3 done and car 1 not bought: the cap is car 1's price, 4000.
			Assert.Contains("credits 4000", Game(null, Prefs("Coins=5000", "Level3=1"), "tap main_start", "tap select_desert", "show"));
			// Bought coins may pass it: the excess goes to Limit, which raises the cap.
			string output = Game(null, Prefs("Coins=3600", "DonateCoinsPref=500", "Level3=1"), "tap main_start", "tap select_desert",
				"tap up_back", "tap select_desert", "show", "prefs");
			// 3600 plus the 500 bought makes 4100. That is 100 above the 4000 cap, so the cap
			// grows by that 100.
			Assert.Contains("text your_credits: 4100 / 4100", output);
			Assert.Contains("pref Limit = 100", output);
			// The bought amount reads 0 once it has been counted.
			Assert.Contains("pref DonateCoinsPref = 0", output);
		}

		[Fact]
		public void StoreBuysAnswerUnpaidAndDeliveredCoinsAreAddedAndSaved()
		{
			// The game starts with 100 coins and a pending open_all pref. A store item is tapped
			// and the store cancelled, then a grant message for 500 arrives.
			string output = Game(Settings("Lanlazo: coins.pack"), Prefs("Coins=100", "open_all=666"), "tap main_start", "tap select_desert",
				"tap donate", "show", "tap don_ok_Thumz_android", "tap donate_cancel", "show",
				"message LanlazoAndroidObject grantSkuMessage {\"amount\":\"500\"}:::signature", "show", "prefs");
			Assert.Contains("donate_window", Line(output, "windows", 0));
			Assert.Contains("don_ok_Thumz_android", Line(output, "buttons", 0));
			// Tapping a store item on its own credits nothing: the second show still reads 100.
			Assert.Contains("credits 100", output.Split("scene")[2]);
			Assert.StartsWith("windows upgrades_icon", Line(output, "windows", 1));
			// The grant adds its amount, 100 + 500 = 600, and the total is saved.
			Assert.Contains("credits 600", output.Split("scene")[3]);
			Assert.Contains("pref Coins = 600", output);
			Assert.Contains("pref other_key = 329", output);
			// "Open all" bought earlier is applied with the update: every car and track opens.
			Assert.Contains("pref Car5.Bought = 1", output);
			Assert.Contains("pref Level7 = 1", output);
		}

		[Fact]
		public void FuelRefillsByTheMinuteAndIsBoughtWithCredits()
		{
			// The time is written in the local culture's DateTime format, two minutes before the
			// run.
			string twoMinutesAgo = DateTime.Now.AddMinutes(-2).ToString();
			string output = Game(Settings("IosBalance: 1"), Prefs("Coins=60", "global_fuel=1000", "fuel_time=s:" + twoMinutesAgo),
				"tap main_start", "tap select_desert", "tap up_buy_global_fuel", "show", "tap buy_global_fuel_1", "show",
				"tap buy_global_fuel_1", "show", "app pause", "app resume", "prefs");
			// Stored fuel is a hundred times the shown figure, so 1000 stored shows as 10. The
			// refill adds one shown unit on top of that.
			Assert.Contains("text fuel_global_label: 11 / 270", output);
			Assert.Matches("text fuel_timer: (1:00|0:5[0-9])", output);
			Assert.Contains("text fuel_global_label: 12 / 270", output);
			// One buy at the first track's price of 50 leaves 60 - 50 = 10. The second buy can't
			// be paid, so it opens the store offer.
			Assert.Contains("credits 10", output);
			Assert.Contains("pre_donate_window", Line(output, "windows"));
			Assert.Contains("text tr_pre_donate: Not enough coins.^Get more?", output);
			// Only the paid buy is saved: 1100 + 100 = 1200, kept across pause and resume.
			Assert.Contains("pref global_fuel = 1200", output);
		}
	}
}

namespace Tests
{
	/// <summary>The tables that the garage and the track select rest on, one case a branch.</summary>
	public class TableTests
	{
		/// <summary>
		/// With nothing done the cap is 3700. In the last row it is 20000 plus the 250 held in
		/// Limit.
		/// </summary>
		[Theory]
		[InlineData("", 3700)]
		[InlineData("Level3=1,Car1.Bought=1", 8000)]
		[InlineData("Level3=1,Level4=1", 9000)]
		[InlineData("Level3=1,Level4=1,Level5=1,Level6=1,Car4.Bought=1,Limit=250", 20250)]
		public void CoinCapFollowsTracksDoneCarsBoughtAndLimit(string prefs, int cap)
		{
			// RemoveEmptyEntries turns the empty row into no prefs at all. With no coins saved,
			// the shown credits are 0.
			string output = Play.Game(null, Play.Prefs(prefs.Split(',', System.StringSplitOptions.RemoveEmptyEntries)), "tap main_start", "tap select_desert", "show");
			Assert.Contains("text your_credits: 0 / " + cap, output);
		}

		[Theory]
		[InlineData("", 270, 50)]
		[InlineData("Level3=1", 200, 50)]
		[InlineData("Level3=1,Level4=1", 200, 75)]
		[InlineData("Level3=1,Level4=1,Level5=1,Level6=1,Level7=1", 400, 150)]
		public void FuelTankAndPriceFollowTheTracksDone(string prefs, int tank, int price)
		{
			// Coins and fuel are added after the row's entries. 100 stored fuel shows as 1, so one
			// buy makes it 2.
			var values = new System.Collections.Generic.List<string>(prefs.Split(',', System.StringSplitOptions.RemoveEmptyEntries)) { "Coins=1000", "global_fuel=100" };
			string output = Play.Game(Play.Settings("IosBalance: 1"), Play.Prefs(values.ToArray()), "tap main_start", "tap select_desert",
				"tap up_buy_global_fuel", "tap buy_global_fuel_1", "show");
			Assert.Contains("text fuel_global_label: 2 / " + tank, output);
			Assert.Contains("credits " + (1000 - price), output);
		}

		[Fact]
		public void EveryTrackDoneOpensFreeRideWithoutLocks()
		{
			string output = Play.Game(null, Play.Prefs("Level3=1", "Level4=1", "Level5=1", "Level6=1", "Level7=1"), "tap main_start", "show");
			Assert.Contains("text select_mode: Free ride", output);
			// The last show has no lock image for any of tracks 3 to 7.
			Assert.DoesNotMatch("select_tracks_locks_[3-7]", Play.Line(output, "images"));
		}
	}
}
