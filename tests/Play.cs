using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts the game through the host as a fresh process would (its own copy of the game's
	/// assemblies, so no static state carries over), with settings and saved prefs of the test's
	/// own, plays the commands and answers what the host printed.
	/// </summary>
	public static class Play
	{
		class Fresh : AssemblyLoadContext
		{
			public Fresh() : base(true) { }
			protected override Assembly Load(AssemblyName name)
			{
				string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
				return new[] { "Host", "Game", "UnityEngine", "Services" }.Contains(name.Name) ? LoadFromAssemblyPath(path) : null;
			}
		}

		public static string Dir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>A copy of the shipped settings with some keys set otherwise.</summary>
		public static string Settings(params string[] set)
		{
			string shipped = Path.Combine(Host.Program.Root(), "StreamingAssets", "sdksettings.txt");
			var lines = File.ReadAllLines(shipped).ToList();
			foreach (string kv in set)
			{
				string key = kv.Substring(0, kv.IndexOf(':'));
				lines.RemoveAll(l => l.StartsWith(key + ":"));
				lines.Add(kv);
			}
			string file = Path.Combine(Dir(), "settings.txt");
			File.WriteAllLines(file, lines);
			return file;
		}

		/// <summary>A saved-prefs file: "key=5" for a number, "key=s:text" for text.</summary>
		public static string Prefs(params string[] values)
		{
			string file = Path.Combine(Dir(), "prefs.txt");
			File.WriteAllLines(file, values.Select(v =>
			{
				string key = v.Substring(0, v.IndexOf('=')), value = v.Substring(v.IndexOf('=') + 1);
				return value.StartsWith("s:") ? "s\t" + key + "\t" + value.Substring(2) : "i\t" + key + "\t" + value;
			}));
			return file;
		}

		/// <summary>Plays the commands after the game has started and the menu is up.</summary>
		public static string Game(string settings, string prefs, params string[] commands)
		{
			var args = new List<string> { "--prefs", prefs ?? Path.Combine(Dir(), "prefs.txt") };
			if (settings != null) args.AddRange(new[] { "--settings", settings });
			var output = new StringWriter();
			var error = Console.Error;
			Console.SetError(TextWriter.Null);
			var fresh = new Fresh();
			try
			{
				MethodInfo run = fresh.LoadFromAssemblyName(new AssemblyName("Host")).GetType("Host.Program").GetMethod("Run");
				// A pad that is there from the start is connected before the menu comes up.
				int first = commands.Length > 0 && commands[0] == "pad connect" ? 1 : 0;
				string input = string.Join("\n", commands.Take(first).Concat(new[] { "frames 30" }).Concat(commands.Skip(first)));
				run.Invoke(null, new object[] { args.ToArray(), new StringReader(input), output });
			}
			finally
			{
				Console.SetError(error);
				fresh.Unload();
			}
			return output.ToString();
		}

		/// <summary>The lines of the last "show" before the mark, or of the whole output.</summary>
		public static string Line(string output, string start, int nth = -1)
		{
			var lines = output.Split('\n').Where(l => l.StartsWith(start)).ToList();
			return nth < 0 ? lines.LastOrDefault() : lines[nth];
		}
	}
}
