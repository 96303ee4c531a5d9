// Stand-in for the anti-cheat toolkit's ObscuredPrefs: plain preferences kept as JSON in
// prefs.json under Application.persistentDataPath (nothing is obscured).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes {

	public static class ObscuredPrefs {
		static Dictionary<string, string> values;
		static string loadedPath;

		// Read again whenever the data folder has changed since the last load.
		static Dictionary<string, string> prefs {
			get {
				string path = Path.Combine(Application.persistentDataPath, "prefs.json");
				if (path != loadedPath) {
					loadedPath = path;
					values = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static void SetString(string key, string value) { prefs[key] = value; }

		public static string GetString(string key, string defaultValue = "") {
			string v;
			return prefs.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void DeleteAll() {
			prefs.Clear();
			Save();
		}

		public static void Save() {
			Dictionary<string, string> v = prefs;
			Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
			File.WriteAllText(loadedPath, JsonSerializer.Serialize(v));
		}
	}
}
