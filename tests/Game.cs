using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the player does: a scene, frames, clicks on what the last frame drew, and
// the lines printed meanwhile.
public static class Game {
	public static StringWriter output;

	// A fresh save folder, or the one given, then the scene, run until its first screen shows.
	public static string Start(string scene = "Main", string storage = null) {
		storage = storage ?? Directory.CreateTempSubdirectory("sd").FullName;
		Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", storage);
		Environment.SetEnvironmentVariable("DEVICE_OFFLINE", null);
		output = new StringWriter();
		Console.SetOut(output);
		UnityEngine.Random.seed = 7;
		Program.LoadScene(scene);
		Wait(5);
		return storage;
	}

	public static void Wait(int frames) {
		for (int i = 0; i < frames; i++) {
			Host.Frame();
		}
	}

	public static Drawn Find(string name) {
		return Host.Drawn.LastOrDefault(d => d.name == name);
	}

	public static bool Shows(string name) {
		return Find(name) != null;
	}

	// Clicks the middle of what the last frame drew under that name, then lets windows settle.
	public static void Click(string name, int settle = 8) {
		Drawn d = Find(name);
		Assert.True(d != null, name + " is not on the screen");
		Host.Click(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
		Wait(settle);
	}

	public static string Save(string file = "font3.dat") {
		return Resource.S_DIR + file;
	}
}
