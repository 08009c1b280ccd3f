// Stand-in for PreviewLabs.PlayerPrefsFile, the PreviewLabs PlayerPrefs replacement that keeps the
// preferences in one text file: typed values in memory, written by Flush and read back by
// LoadPrefsFromDisk. One line per key: type tag, key and value separated by tabs, with backslash,
// tab and line breaks escaped.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefsFile
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string GetSaveFileName()
		{
			return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static void SetString(string key, string value) { prefs[key] = value == null ? "" : value; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetBool(string key, bool value) { prefs[key] = value; }

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get<string>(key, defaultValue); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get<int>(key, defaultValue); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get<float>(key, defaultValue); }
		public static bool GetBool(string key) { return GetBool(key, false); }
		public static bool GetBool(string key, bool defaultValue) { return Get<bool>(key, defaultValue); }

		// A key missing, or holding another type, gives the default.
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			if (prefs.TryGetValue(key, out v) && v is T)
				return (T)v;
			return defaultValue;
		}

		public static void DeleteKey(string key)
		{
			prefs.Remove(key);
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}

		// Writes every key to a temporary file, then moves it over the save file.
		public static void Flush()
		{
			string file = GetSaveFileName();
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in prefs)
			{
				string tag = kv.Value is int ? "i" : kv.Value is float ? "f" : kv.Value is bool ? "b" : "s";
				string val = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString();
				sb.Append(tag).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
			}
			string tmp = file + ".tmp";
			File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
			File.Move(tmp, file, true);
		}

		// Replaces what is in memory with the save file's keys (none if there is no file).
		public static void LoadPrefsFromDisk()
		{
			prefs.Clear();
			string file = GetSaveFileName();
			if (!File.Exists(file))
				return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3)
					continue;
				string key = Unescape(f[1]);
				string val = Unescape(f[2]);
				switch (f[0])
				{
				case "i": prefs[key] = int.Parse(val, CultureInfo.InvariantCulture); break;
				case "f": prefs[key] = float.Parse(val, CultureInfo.InvariantCulture); break;
				case "b": prefs[key] = bool.Parse(val); break;
				default: prefs[key] = val; break;
				}
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
