// Stand-in for UnityEngine.PlayerPrefs (all saved progress): typed keys kept in <persistentDataPath>/playerprefs.json, loaded lazily and written on every change;
// on iOS also kept as the device's prefs plist (Library/Preferences/<bundle>.plist in the app's container, beside Documents).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Claunia.PropertyList;

namespace UnityEngine
{
	/// <summary>
	/// All values live in one dictionary keyed by name, and each entry's type (int, float or
	/// string) picks its JSON section. Reading a key with another type, or with a null key, gives
	/// the default. The store reloads whenever persistentDataPath changes.
	/// </summary>
	public static class PlayerPrefs
	{
		// File layout: {"ints": {key: n}, "floats": {key: x}, "strings": {key: "s"}}.
		public const string FileName = "playerprefs.json";
		static Dictionary<string, object> _values;
		static string _dir;

		static Dictionary<string, object> Values
		{
			get
			{
				string dir = Application.persistentDataPath;
				if (_values == null || dir != _dir) { _dir = dir; Load(); }
				return _values;
			}
		}

		static void Load()
		{
			_values = new Dictionary<string, object>();
			string path = Path.Combine(_dir, FileName);
			if (!File.Exists(path)) return;
			try
			{
				using (var doc = JsonDocument.Parse(File.ReadAllText(path)))
				{
					JsonElement sec;
					if (doc.RootElement.TryGetProperty("ints", out sec))
						foreach (var p in sec.EnumerateObject()) _values[p.Name] = p.Value.GetInt32();
					if (doc.RootElement.TryGetProperty("floats", out sec))
						foreach (var p in sec.EnumerateObject()) _values[p.Name] = p.Value.GetSingle();
					if (doc.RootElement.TryGetProperty("strings", out sec))
						foreach (var p in sec.EnumerateObject()) _values[p.Name] = p.Value.GetString();
				}
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
			{
				Console.WriteLine("Warning: PlayerPrefs file unreadable, starting empty: " + e.Message);
			}
		}

		public static void Save()
		{
			var vals = Values;
			using (var stream = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					w.WriteStartObject();
					foreach (var section in new[] { "ints", "floats", "strings" })
					{
						w.WriteStartObject(section);
						foreach (var kv in vals)
						{
							if (section == "ints" && kv.Value is int) w.WriteNumber(kv.Key, (int)kv.Value);
							else if (section == "floats" && kv.Value is float) w.WriteNumber(kv.Key, (float)kv.Value);
							else if (section == "strings" && kv.Value is string) w.WriteString(kv.Key, (string)kv.Value);
						}
						w.WriteEndObject();
					}
					w.WriteEndObject();
				}
				File.WriteAllBytes(Path.Combine(_dir, FileName), stream.ToArray());
			}
			if (Application.platform != RuntimePlatform.IPhonePlayer) return;
			string id = Application.bundleIdentifier;
			var plist = new FileInfo(Path.Combine(_dir, "..", "Library", "Preferences", id + ".plist"));
			plist.Directory.Create();
			var dict = new NSDictionary();
			foreach (var kv in vals) dict.Add(kv.Key, NSObject.Wrap(kv.Value));
			PropertyListParser.SaveAsXml(dict, plist);
		}

		static void Set(string key, object value)
		{
			if (key == null) throw new ArgumentNullException("key");
			object old;
			if (Values.TryGetValue(key, out old) && Equals(old, value)) return;
			_values[key] = value;
			Save();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return key != null && Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return key != null && Values.ContainsKey(key); }
	}
}
