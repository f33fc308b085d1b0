// Stand-in for the game's server (gamehost.example and timehost.example): a plain local HTTP server that
// answers the few PHP pages and the data downloads the game calls. It is not the real server; it only keeps
// the same addresses and answer formats:
//   GET  /phps/timestamp.php                               -> Unix seconds of the server clock, as text
//   POST /phps/fantasy_gladiator/join_member.php           (hometown, nickname, gold) -> "success" | "exsist"
//   POST /phps/fantasy_gladiator/update_record.php         (nick_name, mygold) -> "ok" | "no member"
//   POST /phps/fantasy_gladiator/get_rich_ranking.php      (nick_name) -> JSON array of the 100 richest, "!", my rank (0 = not a member)
//   GET  /apps2015/datas/fantasygladiator/YYYYMMDD.zip     -> zip of DATAFOLDER/YYYYMMDD<hour>.dat (404 when none)
// Members are kept in DATAFOLDER/members.txt (nickname TAB hometown TAB gold per line).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
	public class Server : IDisposable
	{
		const string MembersFile = "members.txt";

		readonly object gate = new object();
		readonly string dataFolder;
		readonly int requestedPort;
		// nickname -> (hometown, gold); nicknames are compared exactly (case matters)
		readonly Dictionary<string, (string hometown, int gold)> members = new Dictionary<string, (string hometown, int gold)>();
		readonly List<string> joinOrder = new List<string>();

		HttpListener listener;
		Thread loop;
		int port;
		DateTime clockBase;
		readonly Stopwatch clockWatch = Stopwatch.StartNew();

		public Server(string dataFolder, int port = 0, DateTime? clockStart = null)
		{
			this.dataFolder = Path.GetFullPath(dataFolder);
			this.requestedPort = port;
			Directory.CreateDirectory(this.dataFolder);
			clockBase = ToUtc(clockStart ?? DateTime.UtcNow);
			LoadMembers();
		}

		public string BaseUrl => "http://127.0.0.1:" + port;

		/// <summary>Current server time (UTC): the start time plus the real time elapsed since. Setting it moves the clock.</summary>
		public DateTime Clock
		{
			get { lock (gate) return clockBase + clockWatch.Elapsed; }
			set { lock (gate) { clockBase = ToUtc(value); clockWatch.Restart(); } }
		}

		public IReadOnlyDictionary<string, (string hometown, int gold)> Members
		{
			get { lock (gate) return new Dictionary<string, (string hometown, int gold)>(members); }
		}

		public void Start()
		{
			if (listener != null) return;
			for (int attempt = 0; ; attempt++) {
				port = requestedPort != 0 ? requestedPort : FreePort();
				var l = new HttpListener();
				l.Prefixes.Add("http://127.0.0.1:" + port + "/");
				try {
					l.Start();
					listener = l;
					break;
				} catch (HttpListenerException) when (requestedPort == 0 && attempt < 5) {
					l.Close();
				}
			}
			var started = listener;
			loop = new Thread(() => Loop(started)) { IsBackground = true, Name = "GameServer" };
			loop.Start();
		}

		public void Stop()
		{
			var l = listener;
			listener = null;
			if (l == null) return;
			try { l.Stop(); } catch (ObjectDisposedException) { }
			try { l.Close(); } catch (ObjectDisposedException) { }
			loop?.Join(2000);
			loop = null;
		}

		public void Dispose() => Stop();

		public static void Main(string[] args)
		{
			if (args.Length < 2) {
				Console.Error.WriteLine("usage: GameServer PORT DATAFOLDER [startUnixSeconds]");
				Environment.Exit(2);
			}
			int port = int.Parse(args[0]);
			DateTime? start = null;
			if (args.Length >= 3) start = DateTime.UnixEpoch.AddSeconds(long.Parse(args[2]));
			var server = new Server(args[1], port, start);
			server.Start();
			Console.WriteLine("GameServer listening on " + server.BaseUrl);
			Console.Out.Flush();
			// runs until killed (stdin is not watched)
			while (true) Thread.Sleep(Timeout.Infinite);
		}

		// ---- request loop ----

		void Loop(HttpListener l)
		{
			while (true) {
				HttpListenerContext ctx;
				try {
					ctx = l.GetContext();
				} catch (Exception) {
					return; // stopped
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			try {
				string path = ctx.Request.Url.AbsolutePath;
				if (path == "/phps/timestamp.php") {
					long seconds = (long)Math.Floor((Clock - DateTime.UnixEpoch).TotalSeconds);
					Text(ctx, 200, seconds.ToString());
				} else if (path == "/phps/fantasy_gladiator/join_member.php") {
					var form = ReadForm(ctx.Request);
					Text(ctx, 200, Join(Get(form, "nickname"), Get(form, "hometown"), Get(form, "gold")));
				} else if (path == "/phps/fantasy_gladiator/update_record.php") {
					var form = ReadForm(ctx.Request);
					Text(ctx, 200, UpdateRecord(Get(form, "nick_name"), Get(form, "mygold")));
				} else if (path == "/phps/fantasy_gladiator/get_rich_ranking.php") {
					var form = ReadForm(ctx.Request);
					Text(ctx, 200, Ranking(Get(form, "nick_name")));
				} else if (path.StartsWith("/apps2015/datas/fantasygladiator/")) {
					var m = Regex.Match(path.Substring("/apps2015/datas/fantasygladiator/".Length), @"^(\d{8})\.zip$");
					byte[] zip = m.Success ? DayZip(m.Groups[1].Value) : null;
					if (zip == null) {
						Text(ctx, 404, "Not Found");
					} else {
						ctx.Response.StatusCode = 200;
						ctx.Response.ContentType = "application/zip";
						ctx.Response.ContentLength64 = zip.Length;
						ctx.Response.OutputStream.Write(zip, 0, zip.Length);
						ctx.Response.OutputStream.Close();
					}
				} else {
					Text(ctx, 404, "Not Found");
				}
			} catch (Exception e) {
				try { Text(ctx, 500, e.Message); } catch (Exception) { }
			}
		}

		// ---- pages ----

		string Join(string nickname, string hometown, string gold)
		{
			nickname = (nickname ?? string.Empty).Trim();
			hometown = (hometown ?? string.Empty).Trim();
			if (nickname.Length == 0) return "fail";
			lock (gate) {
				if (members.ContainsKey(nickname)) return "exsist";
				members[nickname] = (hometown, ParseGold(gold));
				joinOrder.Add(nickname);
				SaveMembers();
			}
			return "success";
		}

		string UpdateRecord(string nickname, string gold)
		{
			nickname = (nickname ?? string.Empty).Trim();
			lock (gate) {
				if (!members.TryGetValue(nickname, out var member)) return "no member";
				members[nickname] = (member.hometown, ParseGold(gold));
				SaveMembers();
			}
			return "ok";
		}

		string Ranking(string nickname)
		{
			nickname = (nickname ?? string.Empty).Trim();
			List<string> order;
			Dictionary<string, (string hometown, int gold)> snapshot;
			lock (gate) {
				// richest first; equal gold: who joined first
				order = joinOrder.Select((name, index) => (name, index))
					.OrderByDescending(x => members[x.name].gold).ThenBy(x => x.index)
					.Select(x => x.name).ToList();
				snapshot = new Dictionary<string, (string hometown, int gold)>(members);
			}
			var list = order.Take(100).Select(name => new Dictionary<string, string> {
				["nickname"] = name,
				["hometown"] = snapshot[name].hometown,
				["gold"] = snapshot[name].gold.ToString(),
			}).ToList();
			int rank = order.IndexOf(nickname) + 1;
			return JsonSerializer.Serialize(list) + "!" + rank;
		}

		byte[] DayZip(string date)
		{
			var files = Directory.GetFiles(dataFolder)
				.Where(f => Regex.IsMatch(Path.GetFileName(f), "^" + date + @"\d{1,2}\.dat$"))
				.OrderBy(f => f, StringComparer.Ordinal).ToList();
			if (files.Count == 0) return null;
			using var ms = new MemoryStream();
			using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true)) {
				foreach (var f in files) {
					var entry = zip.CreateEntry(Path.GetFileName(f));
					using var es = entry.Open();
					using var fs = File.OpenRead(f);
					fs.CopyTo(es);
				}
			}
			return ms.ToArray();
		}

		// ---- helpers ----

		static void Text(HttpListenerContext ctx, int status, string text)
		{
			byte[] body = Encoding.UTF8.GetBytes(text);
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.OutputStream.Close();
		}

		static string Get(Dictionary<string, string> form, string key) => form.TryGetValue(key, out var v) ? v : null;

		static int ParseGold(string gold) => int.TryParse((gold ?? string.Empty).Trim(), out int g) ? g : 0;

		/// <summary>The url-encoded form of the body.</summary>
		static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			var form = new Dictionary<string, string>();
			using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
				ParseUrlEncoded(reader.ReadToEnd(), form);
			return form;
		}

		static void ParseUrlEncoded(string text, Dictionary<string, string> form)
		{
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
				form[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
			}
		}

		void LoadMembers()
		{
			string file = Path.Combine(dataFolder, MembersFile);
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file)) {
				string[] cols = line.Split('\t');
				if (cols.Length < 3 || cols[0].Length == 0) continue;
				if (!members.ContainsKey(cols[0])) joinOrder.Add(cols[0]);
				members[cols[0]] = (cols[1], ParseGold(cols[2]));
			}
		}

		// called under the lock
		void SaveMembers()
		{
			string file = Path.Combine(dataFolder, MembersFile);
			string temp = file + ".tmp";
			File.WriteAllLines(temp, joinOrder.Select(n => Clean(n) + "\t" + Clean(members[n].hometown) + "\t" + members[n].gold));
			File.Move(temp, file, true);
		}

		static string Clean(string s) => (s ?? string.Empty).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');

		static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int p = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return p;
		}

		static DateTime ToUtc(DateTime t) =>
			t.Kind == DateTimeKind.Local ? t.ToUniversalTime() : DateTime.SpecifyKind(t, DateTimeKind.Utc);
	}
}
