/*
 * Plays races through the host: starting a track from the garage, pausing, scoring a kill and
 * returning, the tutorial, and the props and zombies that move on their own. "touch a b" and
 * "message" commands drive collisions and messages. "look" prints an object's state, so two looks
 * taken some frames apart show whether it moved.
 */
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>The race, the tutorial and the tracks' props, played through the host.</summary>
	public class RaceTests
	{
		[Fact]
		public void RaceStartsPausesScoresAKillAndReturnsToTheGarage()
		{
			// The script pauses, toggles sound twice, touches the barrel to the zombie and the car
			// to the finish, then exits through the pause menu.
			string output = Game(null, null, "tap main_start", "tap select_desert", "tap up_go", "frames 10", "show",
				"key escape", "show", "tap p_sound", "show", "tap p_sound", "tap p_continue", "frames 15", "look barrel",
				"touch barrel zombie1_low_b", "show", "look blood(Clone)", "look zombie1_low_b", "touch finish car_Redneck(Clone)", "look sounds(Clone)",
				"key escape", "tap p_exit", "frames 10", "show", "prefs");
			Assert.StartsWith("scene 3 track3, state game", Line(output, "scene", 0));
			Assert.Contains("windows gameplay_butons", output);
			Assert.Contains("music menu off, race on", output);
			Assert.Contains("windows pause gameplay_butons", output);
			Assert.Contains("text p_text_sound: Sound on", output);
			Assert.Contains("text p_text_sound: Sound off", output);
			Assert.Contains("awake, speed", Line(output, "barrel"));
			// One zombie killed by the barrel is worth 20 points.
			Assert.Contains("text hint0(Clone): Killed 20 points", output);
			Assert.Matches(@"blood\(Clone\); at \([0-9.]+, [0-9.-]+, -0.6\)", output);
			Assert.Contains("no active zombie1_low_b", output);
			Assert.Contains("ExplClip playing x1", Line(output, "sounds(Clone);"));
			Assert.Contains("WaterClip playing x1", Line(output, "sounds(Clone);"));
			Assert.Contains("zombis4(race)_wav playing x1", Line(output, "sounds(Clone);"));
			Assert.StartsWith("scene 2 garage", Line(output, "scene"));
			Assert.Contains("pref LevelRides__3 = 1", output);
			Assert.Contains("pref ach_1 = 1", output);
			// Two taps on the sound toggle bring the flag back to 0, which is sound on.
			Assert.Contains("pref isSound = 0", output);
		}

		[Fact]
		public void TutorialRacesTrackThreeAndExitsToTheTrackSelect()
		{
			string output = Game(null, null, "tap main_start", "tap select_tutorial", "frames 10", "show", "key escape", "tap p_exit",
				"frames 10", "show");
			Assert.StartsWith("scene 3 track3, state game", Line(output, "scene", 0));
			// Leaving the tutorial lands on the track select, not on the upgrades.
			Assert.StartsWith("scene 2 garage, state selectLevel", Line(output, "scene", 1));
			Assert.StartsWith("windows select_track", Line(output, "windows"));
		}

		[Fact]
		public void TrackPropsMoveAndTheZombiesWalkAndDie()
		{
			string output = Game(null, null, "look logo", "frames 10", "look logo", "frames 20", "look fps", "tap main_start", "tap select_desert", "tap up_go",
				"frames 2", "look ship", "look barn", "look water", "look fire_sheet", "look zombie3", "look debris", "look jump_part_1", "look bus",
				"frames 3", "look fire_sheet", "frames 100", "look ship", "look barn", "look water", "look zombie3", "look debris", "look projector",
				"look speed_panel", "message zombie_dog DeathDog", "look zombie_dog", "frames 130", "look zombie_dog");
			// Each prop's first and second look must differ.
			Assert.NotEqual(Line(output, "logo;", 0), Line(output, "logo;", 1));
			Assert.NotEqual(Line(output, "ship;", 0), Line(output, "ship;", 1));
			Assert.NotEqual(Line(output, "barn;", 0), Line(output, "barn;", 1));
			Assert.NotEqual(Line(output, "water;", 0), Line(output, "water;", 1));
			Assert.NotEqual(Line(output, "fire_sheet;", 0), Line(output, "fire_sheet;", 1));
			Assert.NotEqual(Line(output, "zombie3;", 0), Line(output, "zombie3;", 1));
			// zombie3 starts at x 34.0 and y -0.4.
			Assert.Contains("at (34.0, -0.4", Line(output, "zombie3;", 0));
			Assert.Contains("asleep", Line(output, "jump_part_1;"));
			Assert.DoesNotContain("asleep", Line(output, "bus;"));
			Assert.Contains("no active debris", output);
			Assert.Contains("at (0.0, 2.0, 0.0)", Line(output, "projector;"));
			Assert.Contains("at (800.0, 480.0", Line(output, "speed_panel;"));
			// Only the text before the scripts list is checked, and it must end in a number.
			Assert.Matches("text [0-9]+$", Line(output, "fps;").Split("; scripts")[0]);
			// The DeathDog message starts the death animation, and 130 frames later the dog is
			// inactive.
			Assert.Contains("animation death_01", Line(output, "zombie_dog;"));
			Assert.Contains("no active zombie_dog", output);
		}
	}
}
