// Test helper: one game world per test, built through the player's own scene loaders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed partial class Game : IDisposable {
	/// <summary>
	/// Each Game gets its own folder under the temp path, made unique by a GUID, so one test's
	/// server and client files never meet another's. Dispose deletes the folder.
	/// </summary>
	public readonly string Data = Path.Combine(Path.GetTempPath(), "fg_test_" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Null when the Game is built with server false, which is why Dispose calls it through ?.
	/// </summary>
	public readonly GameServer.Server Server;
	public readonly List<string> Log = new List<string>();

	// server: a server stand-in in this process (clock: its start time); else a closed port (network down)
	public Game(bool server = true, DateTime? clock = null) {
		if (server) {
			Server = new GameServer.Server(Path.Combine(Data, "server"), 0, clock);
			Server.Start();
		}
		// Without a server the client is pointed at port 1 on loopback, so every request it makes
		// fails as if the network were down.
		Player.Setup(Path.Combine(Data, "client"), server ? Server.BaseUrl : "http://127.0.0.1:1");
		// Every line the player prints is added to Log, which Logged searches by substring.
		Player.Output(Log.Add);
	}

	public Game Start(string scene) {
		Player.Start(scene);
		return this;
	}

	public void Step(int frames = 1) {
		Engine.Step(frames);
	}

	public void Seconds(float seconds) {
		Engine.StepSeconds(seconds);
	}

	public void Tap(string name) {
		// Player.Tap returns null when the tap lands and a reason such as "status: off screen"
		// when it is refused, so a refused tap fails the test right here.
		Assert.Null(Player.Tap(name));
	}

	public void Type(string name, string text) {
		Assert.Null(Player.Type(name, text));
	}

	public GameObject Find(string name) {
		// When several objects share a name, active ones sort first, so an inactive copy is
		// returned only if no active one exists. Null comes back when nothing matches.
		return Engine.SceneObjects.Where(o => o != null && o.name == name).OrderByDescending(o => o.activeInHierarchy).FirstOrDefault();
	}

	public string Label(string name) {
		return Find(name).GetComponent<UILabel>().text;
	}

	public user_glad User => GameObject.Find("0_user").GetComponent<user_glad>();

	public bool Logged(string text) {
		return Log.Any(l => l.Contains(text));
	}

	public void Dispose() {
		Server?.Dispose();
		Engine.Reset();
		// An IOException while deleting is swallowed, so a file still held open cannot fail a test
		// during cleanup.
		try { Directory.Delete(Data, true); } catch (IOException) { }
	}
}
