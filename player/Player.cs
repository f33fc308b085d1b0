// The start: plays Unity's part for the game's scripts. Builds each scene's objects (Scene_*.cs), runs frames paced
// to the wall clock and reads a player's commands from standard input (see README).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Player {
	static string[] urls_origin;
	static Action<UILabel, string> label_printer;
	static Action<string> output;
	static readonly List<UILabel> changed_labels = new List<UILabel>();
	static List<UILabel> labels = new List<UILabel>();
	static readonly Dictionary<UILabel, string> printed_labels = new Dictionary<UILabel, string>();
	static bool is_realtime;
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static double next_frame;

	// data folder (PlayerPrefs file + cache folder) and the server's base url ("http://127.0.0.1:8642"; null keeps the real hosts)
	public static void Setup(string dataFolder, string serverUrl) {
		Engine.Reset();
		Directory.CreateDirectory(dataFolder);
		Engine.DataFolder = dataFolder;
		// DataFolder is set first because temporaryCachePath is read here and the cache folder
		// lives in the data folder.
		STATICS.localPath = Application.temporaryCachePath + "/";
		// The game's own urls are captured on the first Setup only, so a later Setup rebuilds from
		// them and not from a url already pointed at a server.
		if (urls_origin == null)
			urls_origin = new[] { STATICS.download_url, STATICS.url_join, STATICS.url_updateRecord, STATICS.url_downloadRanking, STATICS.timeStamp };
		// Only the path and query of each url are kept. The trailing slash is trimmed so exactly
		// one slash joins the base to the path.
		string[] urls = urls_origin.Select(u => serverUrl == null ? u : serverUrl.TrimEnd('/') + new Uri(u).PathAndQuery).ToArray();
		STATICS.download_url = urls[0];
		STATICS.url_join = urls[1];
		STATICS.url_updateRecord = urls[2];
		STATICS.url_downloadRanking = urls[3];
		STATICS.timeStamp = urls[4];
		Scenes.Register();
	}

	// print/Debug.Log lines go to sink, and at each frame's end what the labels show (PrintLabels), so a label retyped
	// every frame is printed when it changes
	public static void Output(Action<string> sink) {
		Engine.Log = output = sink;
		// Drops the handler of an earlier Output call, so repeated calls leave one subscription.
		if (label_printer != null) UILabel.TextChanged -= label_printer;
		label_printer = (label, text) => { if (!changed_labels.Contains(label)) changed_labels.Add(label); };
		UILabel.TextChanged += label_printer;
		// Removing before adding keeps PrintLabels subscribed once however often Output runs;
		// removing an absent handler does nothing.
		Engine.FrameEnded -= PrintLabels;
		Engine.FrameEnded += PrintLabels;
	}

	static bool scaled_to_zero(Transform t) {
		for (; t != null; t = t.parent) if (t.localScale == Vector3.zero) return true;
		return false;
	}

	// what Unity's UI camera cannot touch: outside the 854 x 480 screen (centre 0,0) or scaled to zero
	static bool off_screen(Transform t) {
		// With 854 x 480, anything beyond x ±427 or y ±240 counts as off screen.
		return Math.Abs(t.position.x) > Screen.width / 2f || Math.Abs(t.position.y) > Screen.height / 2f || scaled_to_zero(t);
	}

	// every label seen, this frame's changes first: printed when it comes into view (active, with text, neither it nor a
	// parent scaled to zero) and when its text changes in view
	static void PrintLabels() {
		// Union drops duplicates, so a label both changed and already known is checked once.
		labels = changed_labels.Union(labels).ToList();
		changed_labels.Clear();
		foreach (var label in labels) {
			// A hidden or empty label forgets its last text, so it prints again on reappearing
			// even with the same text.
			if (label == null || !label.gameObject.activeInHierarchy || label.text == "" || scaled_to_zero(label.transform))
				printed_labels.Remove(label);
			else if (!printed_labels.TryGetValue(label, out string last) || last != label.text) {
				printed_labels[label] = label.text;
				output(label.name + ": " + label.text);
			}
		}
		// Null entries are removed after the loop, since changing the list inside the foreach
		// would throw.
		labels.RemoveAll(label => label == null);
	}

	// starts a scene as the game would reach it: later scenes first get "0_user"
	public static void Start(string scene) {
		if (scene != "0_Main") Scenes.EnsureUser();
		Engine.LoadScene(scene);
	}

	// one frame; paced to the wall clock when the player runs for real
	public static void Frame() {
		Engine.Step();
		if (!is_realtime) return;
		// Falls at most half a second behind the clock. With 0.02 s frames and a 2 s stall,
		// next_frame jumps to now - 0.5, so about 25 frames catch up without sleeping instead of
		// 100.
		next_frame = Math.Max(next_frame + Engine.FrameTime, clock.Elapsed.TotalSeconds - 0.5);
		double wait = next_frame - clock.Elapsed.TotalSeconds;
		if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
	}

	static GameObject[] named(string name) {
		// Active objects sort first, so Tap, Type and Set prefer an active object over an inactive
		// one of the same name.
		return Engine.SceneObjects.Where(o => o != null && o.name == name).OrderByDescending(o => o.activeInHierarchy).ToArray();
	}

	// the active button NAME, refused off screen; the nth active one (from 1) when several share the name
	public static string Tap(string name, int nth = 0) {
		var buttons = named(name).Select(o => o.GetComponent<UIButtonMessage>()).Where(b => b != null).ToArray();
		if (buttons.Length == 0) return "no such button " + name;
		// nth counts active buttons only; nth of 0 or less tries every match in order.
		if (nth > 0) buttons = buttons.Where(b => b.gameObject.activeInHierarchy).Skip(nth - 1).Take(1).ToArray();
		if (buttons.Length == 0) return "no active button " + name + " number " + nth;
		string refused = null;
		foreach (var button in buttons) {
			// An inactive button skips the screen check and lets Click refuse. The first
			// acceptance wins, and the last refusal is reported.
			refused = button.gameObject.activeInHierarchy && off_screen(button.transform) ? "off screen" : button.Click();
			if (refused == null) return null;
		}
		return name + ": " + refused;
	}

	public static string Type(string name, string text) {
		var input = named(name).Select(o => o.GetComponent<UIInput>()).FirstOrDefault(i => i != null);
		if (input == null) return "no such input " + name;
		// Active objects sort first, so an inactive first match means no matching input is active.
		if (!input.gameObject.activeInHierarchy) return name + ": inactive";
		input.value = text;
		return null;
	}

	// what the inspector does: NAME Component.field VALUE
	public static string Set(string name, string member, string value) {
		var obj = named(name).FirstOrDefault();
		if (obj == null) return "no such object " + name;
		string[] parts = member.Split('.');
		if (parts.Length != 2) return "expected Component.field";
		var component = obj.GetComponents<Component>().FirstOrDefault(c => c != null && c.GetType().Name == parts[0]);
		if (component == null) return name + " has no " + parts[0];
		// Non-public instance fields are included; properties and static fields are not found.
		var field = component.GetType().GetField(parts[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		if (field == null) return parts[0] + " has no field " + parts[1];
		// Enum names ignore case. Other values parse in the invariant culture, so "0.5" works
		// whatever the locale.
		object converted = field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value, true)
			: Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture);
		field.SetValue(component, converted);
		return null;
	}

	const int gesture_frames = 10;

	// one finger across the screen
	public static string Drag(float x1, float y1, float x2, float y2) {
		// i runs 0 to 10 inclusive: 11 touch frames with t = 0, 0.1 ... 1, so the last frame lands
		// exactly on the end point. A frame with no touches then lifts the finger.
		for (int i = 0; i <= gesture_frames; i++) {
			float t = (float)i / gesture_frames;
			Engine.SetTouches(new Vector2(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t));
			Frame();
		}
		Engine.SetTouches();
		Frame();
		return null;
	}

	// two fingers around the screen's centre, from distance d1 to d2
	public static string Pinch(float d1, float d2) {
		// Touches use pixels from the corner, so the centre is (427, 240), not the centred
		// positions off_screen uses.
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		for (int i = 0; i <= gesture_frames; i++) {
			// With d1 100 and d2 300, frame 5 gives distance 200, fingers at centre.x ± 100.
			float half = (d1 + (d2 - d1) * i / (float)gesture_frames) / 2f;
			Engine.SetTouches(new Vector2(centre.x - half, centre.y), new Vector2(centre.x + half, centre.y));
			Frame();
		}
		Engine.SetTouches();
		Frame();
		return null;
	}

	// one command line; returns the seconds to wait before the next one
	static float Command(string line) {
		// Runs of spaces collapse, so "type name a  b" enters "a b". Tabs do not split.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return 0;
		string refused;
		try {
			switch (w[0]) {
			case "tap" when w.Length == 2: refused = Tap(w[1]); break;
			case "tap" when w.Length == 3: refused = Tap(w[1], int.Parse(w[2])); break;
			case "type" when w.Length >= 2: refused = Type(w[1], string.Join(" ", w.Skip(2))); break;
			case "set" when w.Length >= 4: refused = Set(w[1], w[2], string.Join(" ", w.Skip(3))); break;
			case "drag" when w.Length == 5: refused = Drag(f(w[1]), f(w[2]), f(w[3]), f(w[4])); break;
			case "pinch" when w.Length == 3: refused = Pinch(f(w[1]), f(w[2])); break;
			case "wait" when w.Length == 2: return f(w[1]);
			case "quit": Application.Quit(); return 0;
			default: refused = "unknown command: " + line.Trim(); break;
			}
		} catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException) {
			refused = e.Message;
		}
		if (refused != null) Console.WriteLine("refused: " + refused);
		return 0;
	}

	static float f(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// FG_DATA: data folder (default ./.playdata); FG_SERVER: server base url (default: the game's own hosts)
	static int Main(string[] args) {
		string data = Environment.GetEnvironmentVariable("FG_DATA") ?? Path.Combine(Environment.CurrentDirectory, ".playdata");
		Setup(Path.GetFullPath(data), Environment.GetEnvironmentVariable("FG_SERVER"));
		Output(Console.WriteLine);
		var lines = new BlockingCollection<string>();
		// Reading on its own thread keeps frames running while no line arrives. The background
		// flag lets the process exit while ReadLine still blocks.
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		// Only Main sets this, so Frame paces to the clock only here.
		is_realtime = true;
		Start(args.Length > 0 ? args[0] : "0_Main");
		double resume = 0;
		while (!Engine.QuitRequested) {
			// A "wait 1.5" taken at Now 10 holds the next commands until Now reaches 11.5.
			while (Engine.Now >= resume && !Engine.QuitRequested && lines.TryTake(out string line))
				resume = Engine.Now + Command(line);
			// End of input stops the program only after the last wait, so a script ending in "wait
			// 3" still runs 3 seconds of frames.
			if (lines.IsCompleted && Engine.Now >= resume) break;
			Frame();
		}
		return 0;
	}
}
