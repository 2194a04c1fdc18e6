/*
 * Plays the main menu through the host: the audio toggles and their saved flags, the options and
 * info panels, career reset, achievements and sharing, the rating table, the credits scroll, the
 * exit prompt and the track select. Each test starts a fresh game with its own prefs and settings.
 * It reads the printed shows back through Play.Line, by window, button, image, music and pref
 * lines.
 */
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>The main menu's jobs, played through the host.</summary>
	public class MenuTests
	{
		[Fact]
		public void StartShowsTheMainMenuWithSavedAudioFlagsAndSettingsButtons()
		{
			// A saved isMusic of 1 means music off. The options test below confirms this by saving
			// 1 after switching music off.
			string plain = Game(null, Prefs("isMusic=1"), "show", "tap main_info", "show");
			Assert.Contains("scene 1 logo, state menu", plain);
			// The trailing newline makes the match stop at main_menu, so no other window is open.
			Assert.Contains("windows main_menu\n", plain);
			Assert.Contains("music menu off", plain);
			Assert.DoesNotContain("main_rating", plain);
			Assert.Contains("text tr_credits: Credits", plain);

			// With no prefs file the defaults apply, and music is on.
			string rated = Game(Settings("Wap_Java: 1", "SARTEN0: 1", "SSLST: 101"), null, "show", "tap main_info", "show");
			Assert.Contains("main_rating", Line(rated, "buttons"));
			Assert.Contains("main_vk main_fb main_rss", Line(rated, "buttons", 0));
			Assert.DoesNotContain("main_twitter", rated);
			Assert.Contains("music menu on", rated);
		}

		[Fact]
		public void OptionsAndInfoPanelsToggleAndAudioFlagsAreSaved()
		{
			string output = Game(null, null, "tap main_options", "show", "tap main_sound", "tap main_music", "show", "prefs",
				"tap main_music", "show", "tap main_options", "show");
			// Line drops the newline, so appending one makes this an exact match on the whole
			// window list.
			Assert.Contains("windows main_menu options_group\n", Line(output, "windows", 0) + "\n");
			Assert.Contains("images disable_sound disable_music", Line(output, "images", 1));
			Assert.Contains("music menu off", Line(output, "music", 1));
			// Both flags read 1 after being switched off once.
			Assert.Contains("pref isSound = 1", output);
			Assert.Contains("pref isMusic = 1", output);
			// A second tap turns music back on.
			Assert.Contains("music menu on", Line(output, "music", 2));
			Assert.Equal("windows main_menu", Line(output, "windows", 3));
		}

		[Fact]
		public void ResetCareerWipesProgressOnlyWhenConfirmed()
		{
			string prefs = Prefs("Coins=900", "Level3=2100", "ach_1=40");
			string output = Game(null, prefs, "tap main_options", "tap main_reset", "show", "tap res_cancel", "show", "prefs",
				"tap main_reset", "tap res_ok", "show", "prefs");
			Assert.StartsWith("windows reset_carier", Line(output, "windows", 0));
			Assert.StartsWith("windows main_menu", Line(output, "windows", 1));
			Assert.Contains("pref Level3 = 2100", output);
			// The last credits line comes after the confirmed reset.
			Assert.Equal("credits 0", Line(output, "credits"));
			// This takes the text from the last scene line on: the show after the reset and the
			// prefs that follow it.
			string after = output.Substring(output.LastIndexOf("scene "));
			Assert.DoesNotContain("Level3", after);
			Assert.Contains("pref Car0.Bought = 1", after);
			// A reset refills fuel: 27000 stored is a full 270 tank, at a hundred per shown unit.
			Assert.Contains("pref global_fuel = 27000", after);
		}

		[Fact]
		public void AchievementsShowCountersAndRankAndShareCarriesTheKills()
		{
			string output = Game(Settings("SSLST: 111"), Prefs("ach_1=1200", "ach_2=1"), "tap main_info", "tap main_achieves", "show",
				"tap butt_share", "show", "tap share_vk", "tap share_twitter", "tap share_cancel", "tap ach_cancel", "show");
			// The counter is capped at its goal, so 1200 shows as 300/300. The share text below
			// still carries the full 1200.
			Assert.Contains("text achievements_text_1: 300/300", output);
			Assert.Contains("text achievements_text_2: 1/3", output);
			Assert.Contains("text stats_rank: Slayer", output);
			Assert.Contains("share_window", Line(output, "windows", 1));
			Assert.Contains("> open http://vk.com/share.php?", output);
			Assert.Contains("1200+zombies", output);
			Assert.Contains("> open http://twitter.com/intent/tweet?", output);
			Assert.StartsWith("windows main_menu", Line(output, "windows"));
		}

		[Fact]
		public void RatingWithoutConnectionKeepsTheTableEmptyAndSwitchesTabs()
		{
			string output = Game(Settings("Wap_Java: 1"), null, "tap main_info", "tap main_rating", "show", "tap rating_left", "show",
				"tap rating_right", "show", "tap rating_exit", "show");
			// The title may sit on the first windows line or in the text after it.
			Assert.Contains("text rating_title: Zombies", Line(output, "windows", 0) + output.Split("windows")[1]);
			Assert.Contains("rating_left", Line(output, "buttons", 0));
			// With no connection, no result rows are printed.
			Assert.DoesNotContain("text rating_positon", output);
			Assert.Contains("text rating_title: Scores", output.Split("windows")[2]);
			// The Scores tab hides the left arrow.
			Assert.DoesNotContain("rating_left", Line(output, "buttons", 1));
			Assert.Contains("text rating_title: Zombies", output.Split("windows")[3]);
			Assert.StartsWith("windows main_menu", Line(output, "windows"));
		}

		[Fact]
		public void CreditsScrollWithinTheirRange()
		{
			string output = Game(null, null, "tap main_info", "tap main_credits", "show", "drag credits_strip 0 60", "frames 60",
				"look credits_strip", "drag credits_strip 0 -400", "frames 100", "look credits_strip", "tap c_exit", "show");
			Assert.Contains("text tr_c_version: Version 1.0", output);
			// Dragging up by 60 moves the strip to 4.8. The larger drag down stops at 0, the
			// bottom of its range.
			Assert.Contains("local (0.0, 4.8, 0.0)", Line(output, "credits_strip", 0));
			Assert.Contains("local (0.0, 0.0, 0.0)", Line(output, "credits_strip", 1));
			Assert.StartsWith("windows main_menu", Line(output, "windows"));
		}

		[Fact]
		public void EscapeAsksBeforeTheGameSavesAndQuits()
		{
			string prefs = Prefs("Coins=70");
			string output = Game(null, prefs, "key escape", "show", "tap exit_cancel", "show", "key escape", "tap exit_ok", "show");
			Assert.Contains("text tr_exit_title: Really exit?", output);
			Assert.StartsWith("windows main_menu", Line(output, "windows", 1));
			// Confirming the exit ends the output with quit. The coins are then on disk in the
			// prefs file's own tab-separated form.
			Assert.EndsWith("> quit\n", output);
			Assert.Contains("i\tCoins\t70", System.IO.File.ReadAllText(prefs));
		}

		[Fact]
		public void TrackSelectShowsResultsLocksAndScrolls()
		{
			string output = Game(null, Prefs("Level3=2100", "Level4=1700"), "tap main_start", "show", "tap select_final", "show",
				"drag track_strip -60 0", "frames 30", "look track_strip", "drag track_strip -300 0", "look track_strip", "tap select_back", "show");
			Assert.Contains("text select_tracks_money_3: 2100", output);
			// 2100 + 1700 = 3800.
			Assert.Contains("text select_grand_total: Grand total: 3800", output);
			Assert.Contains("text select_mode: Story", output);
			string images = Line(output, "images", 0);
			Assert.Contains("select_tracks_stars_go_3:stars3", images);
			// A result of 2100 earns three stars and 1700 earns one.
			Assert.Contains("select_tracks_stars_go_4:stars1", images);
			// With tracks 3 and 4 done, track 5 is open and track 6 is still locked.
			Assert.Contains("select_tracks_locks_6", images);
			Assert.DoesNotContain("select_tracks_locks_5", images);
			// Tapping select_final doesn't leave the menu scene.
			Assert.StartsWith("scene 1 logo", Line(output, "scene", 1));
			Assert.StartsWith("windows select_track", Line(output, "windows", 1));
			Assert.Contains("local (-4.8,", Line(output, "track_strip", 0));
			// The long drag stops at -10, the strip's limit.
			Assert.Contains("local (-10.0,", Line(output, "track_strip", 1));
			Assert.StartsWith("windows main_menu", Line(output, "windows"));
		}

		[Fact]
		public void SettingsAreLoadedAndTheSdkStaysDownOffDevice()
		{
			string output = Game(Settings("SARTEN0: 1", "SSLST: 010"), null, "show");
			Assert.Contains("main_twitter", Line(output, "buttons"));
			Assert.Contains("main_rss", Line(output, "buttons"));
			Assert.DoesNotContain("main_vk", Line(output, "buttons"));
			Assert.DoesNotContain("main_fb", Line(output, "buttons"));
		}
	}
}
