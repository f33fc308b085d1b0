// Stand-in for Unity's engine: Application, Resources, Debug and PlayerPrefs (kept in DataFolder/playerprefs.txt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always reports LinuxPlayer, whatever the host; Unity reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		public static string temporaryCachePath
		{
			get
			{
				var dir = Engine.DataFolder != null ? Path.Combine(Engine.DataFolder, "cache") : Path.Combine(Path.GetTempPath(), "FantasyGladiator", "cache");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		// Loads at the end of the frame; an unknown level is logged and nothing changes.
		public static void LoadLevel(string name)
		{
			if (!Engine.HasScene(name)) { Engine.Log("Level '" + name + "' is not in this build"); return; }
			Engine.RequestLevel(name, null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			if (!Engine.HasScene(name)) { Engine.Log("Level '" + name + "' is not in this build"); return op; }
			Engine.RequestLevel(name, op);
			return op;
		}

		/// <summary>
		/// Only logs the address; Unity opens it with the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) => Engine.Log("OpenURL: " + url);
		public static void Quit() => Engine.QuitRequested = true;
	}

	public static class Resources
	{
		public static Object Load(string path) => path != null && Engine.resources.TryGetValue(path, out var o) ? o : null;

		// Every asset registered under "folder/" (natural order of paths).
		public static Object[] LoadAll(string path)
		{
			var prefix = string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/";
			return Engine.resources.Where(kv => kv.Key.StartsWith(prefix, StringComparison.Ordinal))
				.OrderBy(kv => kv.Key, NaturalComparer.Instance).Select(kv => kv.Value).ToArray();
		}

		/// <summary>
		/// Returns an operation that is already done and frees nothing; Unity unloads unreferenced
		/// assets in the background.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };

		sealed class NaturalComparer : IComparer<string>
		{
			public static readonly NaturalComparer Instance = new NaturalComparer();
			public int Compare(string a, string b)
			{
				int i = 0, j = 0;
				while (i < a.Length && j < b.Length)
				{
					if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
					{
						int si = i, sj = j;
						while (i < a.Length && char.IsDigit(a[i])) i++;
						while (j < b.Length && char.IsDigit(b[j])) j++;
						var na = a.Substring(si, i - si).TrimStart('0');
						var nb = b.Substring(sj, j - sj).TrimStart('0');
						int c = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
						if (c != 0) return c;
					}
					else
					{
						if (a[i] != b[j]) return a[i].CompareTo(b[j]);
						i++; j++;
					}
				}
				return (a.Length - i).CompareTo(b.Length - j);
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log?.Invoke(message?.ToString() ?? "Null");
	}

	// One line per key: "int<TAB>key<TAB>value" or "string<TAB>key<TAB>value" (\\, \t, \n escaped); rewritten on every Set.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, (bool isInt, string value)> prefs = new Dictionary<string, (bool, string)>();

		static string FilePath => Engine.DataFolder == null ? null : Path.Combine(Engine.DataFolder, "playerprefs.txt");

		internal static void Load()
		{
			prefs.Clear();
			var path = FilePath;
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var parts = line.Split('\t');
				if (parts.Length != 3) continue;
				prefs[Unescape(parts[1])] = (parts[0] == "int", Unescape(parts[2]));
			}
		}

		static void Save()
		{
			var path = FilePath;
			if (path == null) return;
			Directory.CreateDirectory(Engine.DataFolder);
			var sb = new StringBuilder();
			foreach (var kv in prefs)
				sb.Append(kv.Value.isInt ? "int" : "string").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.value)).Append('\n');
			var tmp = path + ".tmp";
			File.WriteAllText(tmp, sb.ToString());
			File.Move(tmp, path, true);
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) =>
			prefs.TryGetValue(key, out var v) && v.isInt && int.TryParse(v.value, out var i) ? i : defaultValue;
		/// <summary>
		/// Each Set rewrites the file at once and there is no public Save; Unity keeps changes in
		/// memory until PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { prefs[key] = (true, value.ToString()); Save(); }
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) =>
			prefs.TryGetValue(key, out var v) && !v.isInt ? v.value : defaultValue;
		public static void SetString(string key, string value) { prefs[key] = (false, value ?? ""); Save(); }
	}
}
