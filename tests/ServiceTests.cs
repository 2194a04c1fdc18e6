/*
 * Drives the game through the shared Play helpers, each test passing settings, stored preferences
 * and a script of input commands to Game and checking its text output with Line. The tests cover
 * gamepad navigation, banner and interstitial ad calls, and sign-in service achievement and
 * leaderboard reports.
 */
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>The gamepad, the banners and ads, and the sign-in service, played through the host.</summary>
	public class ServiceTests
	{
		[Fact]
		public void GamepadShowsHelpFirstMovesTheHighlightAndPressesIt()
		{
			// Each "show" and "look jb_cursor" adds an output line, and the indices below count
			// those lines in script order; Coins=1000 lets the wheels purchase go through before
			// the race.
			string output = Game(null, Prefs("Coins=1000"), "pad connect", "show", "pad a", "look jb_cursor", "pad up", "pad left", "look jb_cursor",
				"pad a", "show", "pad back", "show", "tap jhelp_ok", "tap select_desert", "frames 10", "look jb_cursor", "pad left", "look jb_cursor",
				"tap up_wheels_buy", "tap shop_ok", "tap up_go", "frames 10", "pad start", "show");
			Assert.StartsWith("windows jb_help", Line(output, "windows", 0));
			// Moving up and left after connecting must change the highlight between the first two
			// cursor looks.
			Assert.NotEqual(Line(output, "jb_cursor;", 0), Line(output, "jb_cursor;", 1));
			Assert.StartsWith("windows select_track", Line(output, "windows", 1));
			Assert.StartsWith("windows jb_help", Line(output, "windows", 2));
			// The garage hint blocks the directions: the highlight stays.
			Assert.Equal(Line(output, "jb_cursor;", 2), Line(output, "jb_cursor;", 3));
			// After pad start, the race scene must remain but with the pause window on top.
			Assert.StartsWith("scene 3 track3, state window", Line(output, "scene"));
			Assert.StartsWith("windows pause", Line(output, "windows"));
		}

		[Fact]
		public void BannersFollowTheStateAndAdsAreCachedBeforeARace()
		{
			// Turns on permanent banners and both interstitial providers, so the first run is
			// expected to log calls to each.
			string settings = Settings("PermBanners: 1", "Fyber: 1", "CHARTBOOSTID: cb1");
			string output = Game(settings, null, "look SDKServerAD", "tap main_start", "tap select_desert", "look SDKServerAD",
				"tap up_go", "frames 10", "look StateChanger", "key escape", "look StateChanger");
			// The banner shows on the main menu and is hidden on track select.
			Assert.Contains("SDKServerAD; at (0.0, 0.0, 0.0); turned (0.0, 0.0, 0.0); local (0.0, 0.0, 0.0); shown", Line(output, "SDKServerAD;", 0));
			Assert.Contains("hidden", Line(output, "SDKServerAD;", 1));
			Assert.Contains("> SponsorPay request interstitial", output);
			Assert.Contains("> Chartboost cache interstitial Default", output);
			Assert.Contains("banner hidden", Line(output, "StateChanger;", 0));
			Assert.Contains("banner visible", Line(output, "StateChanger;", 1));

			// Same race script with a different stored preference, which must keep the banner
			// hidden after escape and log no Chartboost calls.
			string bought = Game(settings, Prefs("other_key=329"), "tap main_start", "tap select_desert", "tap up_go", "frames 10",
				"key escape", "look StateChanger");
			Assert.Contains("banner hidden", Line(bought, "StateChanger;"));
			Assert.DoesNotContain("Chartboost", bought);
		}

		[Fact]
		public void GameCircleUploadsAchievementsInPercentAndSubmitsScores()
		{
			string output = Game(Settings("AMAZONPRDCTS: 1", "Wap_Java: 1"), Prefs("ach_1=150", "ach_5=20", "Level3=1500"),
				"tap main_info", "tap main_achieves", "frames 3", "show", "frames 30", "tap main_rating", "frames 30");
			Assert.Contains("> GameCircle signed in", output);
			Assert.Contains("LoadingAmazon", Line(output, "windows"));
			Assert.Contains("text LoadingAmazonTextMesh: Loading", output);
			// Achievements are reported as percentages, not the raw stored counts.
			Assert.Contains("> GameCircle achievement zombies 50%", output);
			Assert.Contains("> GameCircle achievement flips 100%", output);
			Assert.Contains("> GameCircle achievements overlay", output);
			Assert.Contains("> GameCircle score scores 1500", output);
			// The zombies score matches the stored ach_1 value of 150.
			Assert.Contains("> GameCircle score zombies 150", output);
			Assert.Contains("> GameCircle leaderboards overlay", output);
		}
	}
}
