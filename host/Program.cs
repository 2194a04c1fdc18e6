// The start: a console program that does Unity's part and no more. It registers the scenes,
// loads the first, runs frames and turns lines of standard input into a player's input.
//
//   Host [--settings FILE] [--prefs FILE] [--resources DIR] [--language CULTURE]
//
// Commands, one a line: tap NAME | drag NAME DX DY | key NAME | pad connect|disconnect|BUTTON
// | message OBJECT METHOD ARG | touch A B | app pause|resume | frames N | show | look NAME | prefs
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Run resets the player, points the asset, resource and prefs paths at the game's folder,
	/// applies the options, and registers and loads scene 0. It then reads commands one line at a
	/// time. Each command puts its input into the static lists and maps on Input and runs a fixed
	/// number of Player.Frame calls, so the scripts see the input on their next updates.
	/// </summary>
	public static class Program
	{
		/// <summary>The game's folder, src, above the running program.</summary>
		public static string Root()
		{
			// Walks up from the program's folder one parent at a time, checking each for a src
			// folder. For example, from .../host/bin/Debug it tries Debug, then bin, then host,
			// then the folder above. GetDirectoryName returns null above the root, which ends the
			// loop.
			for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
				if (Directory.Exists(Path.Combine(dir, "src"))) return Path.Combine(dir, "src");
			// When no folder above has src, the relative "src" is returned, which resolves against
			// the current directory.
			return "src";
		}

		/// <summary>
		/// Main only passes the console streams, so any reader and writer can drive Run in the same
		/// way.
		/// </summary>
		public static int Main(string[] args) { return Run(args, Console.In, Console.Out); }

		/// <summary>Starts the game with the options, then plays the commands from input.</summary>
		public static int Run(string[] args, TextReader input, TextWriter output)
		{
			Player.Reset();
			string root = Root();
			Application.streamingAssetsPath = Path.Combine(root, "StreamingAssets");
			Resources.path = Path.Combine(root, "Resources");
			// These are defaults that the option loop below can replace; the prefs file is
			// relative to the current directory.
			PlayerPrefs.path = "playerprefs.txt";
			// Options are read in pairs. A last option without a value is never read: with 3
			// arguments the loop handles 0 and 1, then stops because 3 < 3 fails.
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--settings":
						// The game reads its settings from StreamingAssets under their own name.
						Application.streamingAssetsPath = Path.Combine(Path.GetTempPath(), "game-assets-" + Guid.NewGuid().ToString("N"));
						Directory.CreateDirectory(Application.streamingAssetsPath);
						File.Copy(args[i + 1], Path.Combine(Application.streamingAssetsPath, TalriNix.SDK.Components.CoreCmp.SETTINGS_FILE));
						break;
					case "--resources": Resources.path = args[i + 1]; break;
					case "--prefs": PlayerPrefs.path = args[i + 1]; break;
					case "--language": CultureInfo.CurrentUICulture = new CultureInfo(args[i + 1]); break;
					// An unknown option ends Run with code 2 before any scene is registered or
					// loaded.
					default: output.WriteLine("unknown option " + args[i]); return 2;
				}
			}
			// Prefs are reloaded only after all options, so a --prefs path is the file that gets
			// read.
			PlayerPrefs.Reload();
			// Lines reported by the player start with "> ", which keeps them apart from "? " and
			// "no active" replies.
			Player.Reporter = line => output.WriteLine("> " + line);
			Amazon.GameCircle.GameCircleConfig.AchievementIds = Menu.AmazonAchievementsId.Skip(1).ToList();
			Scenes.Register();
			// Scenes must be registered before this load; scene 0 is the splash.
			Player.Load(0);
			string line;
			// Input stops being read at end of input or as soon as the game asks to quit.
			while ((line = input.ReadLine()) != null && !Application.quitRequested)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				// Commands that are unknown or badly formed are echoed back with a "? " prefix.
				if (!Execute(line, output)) output.WriteLine("? " + line);
			}
			return 0;
		}

		static void Frames(int n) { for (int i = 0; i < n; i++) Player.Frame(); }

		/// <summary>A finger goes down on the object and comes up; then the frames the click takes.</summary>
		static bool Tap(string name, float dx, float dy, int steps)
		{
			// Objects of the menu are looked up first, then any object in the scene by name.
			GameObject go = Scenes.Find(name) ?? GameObject.Find(name);
			// A missing or hidden object returns false, and the caller prints "no active".
			if (go == null || !go.activeInHierarchy) return false;
			// Converts the object's world position through the main camera; the Vector2 keeps only
			// x and y.
			Vector2 at = Camera.main.WorldToScreenPoint(go.transform.position);
			Input.touches.Add(new Touch { position = at, phase = TouchPhase.Began });
			Player.Frame();
			// A tap passes steps 0, so the loop body never runs and dx/steps is never evaluated. A
			// drag of dx 100 over 5 steps moves 20 per frame, and each Moved touch reports a
			// deltaPosition of 20.
			for (int i = 0; i < steps; i++)
			{
				at += new Vector2(dx / steps, dy / steps);
				Input.touches.Add(new Touch { position = at, deltaPosition = new Vector2(dx / steps, dy / steps), phase = TouchPhase.Moved });
				Player.Frame();
			}
			Input.touches.Add(new Touch { position = at, phase = TouchPhase.Ended });
			Frames(8);
			return true;
		}

		/// <summary>
		/// Sets one pad input, runs one frame, clears the axes and held keys, then runs 8 more
		/// frames. connect and disconnect also go through these frames.
		/// </summary>
		static bool Pad(string button)
		{
			switch (button)
			{
				case "connect": Input.joystickNames = new[] { "Gamepad" }; break;
				case "disconnect": Input.joystickNames = new string[0]; break;
				// Direction signs are left -1, right +1, down -1 and up +1.
				case "left": case "right": Input.axes["Horizontal"] = button == "left" ? -1 : 1; break;
				case "up": case "down": Input.axes["Vertical"] = button == "down" ? -1 : 1; break;
				case "steer-left": case "steer-right": Input.axes["Right Horizontal"] = button == "steer-left" ? -1 : 1; break;
				default:
					string[] keys = { "a", "b", "x", "y", "lb", "rb", "back", "start" };
					// A button's index in keys picks the joystick key code. For example, "a" gives
					// JoystickButton0 and "start" gives JoystickButton7.
					int k = Array.IndexOf(keys, button);
					if (k < 0) return false;
					Input.keysDown.Add(KeyCode.JoystickButton0 + k);
					Input.keysHeld.Add(KeyCode.JoystickButton0 + k);
					break;
			}
			Player.Frame();
			// The axes and held keys are cleared after exactly one frame, so a pad press lasts a
			// single frame.
			Input.axes.Clear();
			Input.keysHeld.Clear();
			Frames(8);
			return true;
		}

		static bool Execute(string line, TextWriter output)
		{
			// The line is split into at most 4 words, so the fourth, such as message's argument,
			// keeps its spaces. The line was trimmed and is not empty, so w[0] always exists.
			string[] w = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			switch (w[0])
			{
				case "tap":
					if (w.Length < 2 || !Tap(w[1], 0, 0, 0)) output.WriteLine("no active " + (w.Length > 1 ? w[1] : "object"));
					return true;
				case "drag":
					// Numbers are parsed with the invariant culture, so "1.5" works whatever the
					// current culture is. A drag always takes 5 Moved steps.
					if (w.Length < 4 || !Tap(w[1], float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture), 5))
						output.WriteLine("no active " + (w.Length > 1 ? w[1] : "object"));
					return true;
				case "key":
					KeyCode key;
					// Key names are matched case-insensitively, so "key escape" gives
					// KeyCode.Escape.
					if (w.Length < 2 || !Enum.TryParse(w[1], true, out key)) return false;
					Input.keysDown.Add(key);
					Frames(8);
					return true;
				case "pad":
					return w.Length > 1 && Pad(w[1]);
				case "message":
					// Needs both an object and a method name, and searches only with
					// GameObject.Find, not the menu's names.
					GameObject target = w.Length > 2 ? GameObject.Find(w[1]) : null;
					if (target == null) { output.WriteLine("no active " + (w.Length > 1 ? w[1] : "object")); return true; }
					target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
					Frames(2);
					return true;
				case "touch":
					GameObject a = w.Length > 2 ? GameObject.Find(w[1]) : null, b = w.Length > 2 ? GameObject.Find(w[2]) : null;
					// Names the first missing object. When w has 2 or fewer words, a is null, so
					// w[2] is never read, and ElementAtOrDefault gives null for a bare "touch".
					if (a == null || b == null) { output.WriteLine("no active " + (a == null ? w.ElementAtOrDefault(1) : w[2])); return true; }
					Player.Touch(a, b);
					Frames(1);
					return true;
				case "app":
					if (w.Length < 2 || (w[1] != "pause" && w[1] != "resume")) return false;
					Player.ApplicationPause(w[1] == "pause");
					Frames(1);
					return true;
				case "frames":
					int n;
					// A zero or negative count runs no frames but still counts as a valid command.
					if (w.Length < 2 || !int.TryParse(w[1], out n)) return false;
					Frames(n);
					return true;
				case "show":
					Show(output);
					return true;
				case "look":
					GameObject seen = w.Length > 1 ? Scenes.Find(w[1]) ?? GameObject.Find(w[1]) : null;
					if (seen == null) { output.WriteLine("no active " + (w.Length > 1 ? w[1] : "object")); return true; }
					Look(seen, output);
					return true;
				case "prefs":
					foreach (var p in PlayerPrefs.All) output.WriteLine("pref " + p.Key + " = " + p.Value);
					return true;
			}
			return false;
		}

		/// <summary>One object as it stands: place, turn, look, sound, body and scripts.</summary>
		static void Look(GameObject go, TextWriter output)
		{
			// Each part below is added only when the object has that component. All parts are
			// joined with "; " into one output line.
			var parts = new System.Collections.Generic.List<string> { go.name, "at " + go.transform.position, "turned " + go.transform.rotation.eulerAngles,
				"local " + go.transform.localPosition, go.activeInHierarchy ? "shown" : "hidden" };
			if (go.renderer != null) parts.Add("color " + go.renderer.material.color + " offset " + go.renderer.material.mainTextureOffset);
			if (go.GetComponent<MeshFilter>() != null) parts.Add("uv " + string.Join(" ", go.GetComponent<MeshFilter>().mesh.uv));
			if (go.animation != null) parts.Add("animation " + go.animation.current);
			// The speed is printed with one decimal place in the invariant culture.
			if (go.rigidbody != null) parts.Add(go.rigidbody.IsSleeping() ? "asleep" : "awake, speed " + go.rigidbody.velocity.magnitude.ToString("F1", CultureInfo.InvariantCulture));
			if (go.guiText != null) parts.Add("text " + go.guiText.text.Replace("\n", "|"));
			// Lists only sources that have played at least once, by clip name or "sound", with
			// their play count.
			var played = go.GetComponents<AudioSource>().Where(a => a.plays > 0).Select(a => (a.clip ? a.clip.name : "sound") + (a.isPlaying ? " playing" : "") + " x" + a.plays);
			if (played.Any()) parts.Add("played " + string.Join(", ", played));
			AdMob banner = go.GetComponent<AdMob>();
			if (banner != null) parts.Add("banner " + (banner.visible ? "visible" : "hidden"));
			parts.Add("scripts " + string.Join(",", go.GetComponents<MonoBehaviour>().Select(m => m.GetType().Name + (m.enabled ? "" : "(off)"))));
			output.WriteLine(string.Join("; ", parts));
		}

		/// <summary>What a player sees: the scene, the open windows, the texts on them, the credits.</summary>
		static void Show(TextWriter output)
		{
			output.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", state " + Banners.gameState);
			output.WriteLine("windows " + string.Join(" ", Scenes.Windows()));
			output.WriteLine("buttons " + string.Join(" ", Scenes.Shown(true)));
			output.WriteLine("images " + string.Join(" ", Scenes.Shown(false)));
			// Lists every active object that has a non-empty TextMesh; newlines become "|" so each
			// text stays on one line.
			foreach (GameObject go in Player.Objects.Where(o => o.activeInHierarchy))
			{
				TextMesh text = go.GetComponent<TextMesh>();
				if (text != null && text.text != string.Empty) output.WriteLine("text " + go.name + ": " + text.text.Replace("\n", "|"));
			}
			output.WriteLine("credits " + JCar.credits);
			// The music line appears only once the sound script has set its menu music.
			if (SoundScript.MenuMusic != null)
				output.WriteLine("music menu " + (SoundScript.MenuMusic.isPlaying ? "on" : "off") + ", race " + (SoundScript.RaceMusic.isPlaying ? "on" : "off"));
		}
	}
}
