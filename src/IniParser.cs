using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Reads the localisation file, an ini text in Resources: "[SECTION]" lines, then "KEY=value"
/// lines. Section names match without regard to case; keys match exactly.
/// </summary>
public class IniParser {
	public const string LOCALIZATION_FILE = "localization";

	private List<KeyValuePair<string, Dictionary<string, string>>> sections = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public IniParser() {
		TextAsset asset = Resources.Load(LOCALIZATION_FILE) as TextAsset;
		if (asset == null) {
			Debug.LogError("IniParser: no " + LOCALIZATION_FILE + " in Resources");
			return;
		}
		Dictionary<string, string> current = null;
		foreach (string raw in asset.text.Split('\n')) {
			string line = raw.Trim();
			if (line.Length == 0 || line[0] == ';' || line[0] == '#') {
				continue;
			}
			if (line[0] == '[' && line[line.Length - 1] == ']') {
				current = new Dictionary<string, string>();
				sections.Add(new KeyValuePair<string, Dictionary<string, string>>(line.Substring(1, line.Length - 2), current));
				continue;
			}
			// The value is everything after the first '=', so it may hold '=' itself.
			int split = line.IndexOf('=');
			if (current != null && split > 0) {
				current[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
			}
		}
	}

	private Dictionary<string, string> Section(string section) {
		return sections.Where(s => string.Equals(s.Key, section, StringComparison.OrdinalIgnoreCase)).Select(s => s.Value).FirstOrDefault();
	}

	public string[] EnumSections() {
		return sections.Select(s => s.Key).ToArray();
	}

	/// <summary>
	/// The keys of a section, in file order; none for a section that is not there.
	/// </summary>
	public string[] EnumSection(string section) {
		Dictionary<string, string> found = Section(section);
		return found == null ? new string[0] : found.Keys.ToArray();
	}

	public string GetSetting(string section, string key) {
		Dictionary<string, string> found = Section(section);
		string value;
		return found != null && found.TryGetValue(key, out value) ? value : null;
	}
}
