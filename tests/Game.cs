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

	// Play, then the tips window's start button once the board has faded in.
	public static void Play() {
		Start();
		Click("PlayMenuButtonUp", 100);
		Click("TipsStartButtonUp", 10);
	}

	// Sets the bottom rows of the board, top to bottom, a digit a colour and '.' empty; the rows
	// above are emptied. Only cells that hold a cube may be given a colour.
	public static void SetBoard(params string[] rows) {
		GameManager gm = Control.gameManager;
		for (int y = 0; y < GameManager.SPACEH; y++) {
			string row = y < GameManager.SPACEH - rows.Length ? "......." : rows[y - GameManager.SPACEH + rows.Length];
			for (int x = 0; x < GameManager.SPACEW; x++) {
				int type = row[x] == '.' ? -1 : row[x] - '0';
				int key = y * GameManager.SPACEH + x;
				gm.spaceData[y, x].type = type;
				if (type == -1 && gm.allCubeDict.ContainsKey(key)) {
					UnityEngine.Object.Destroy(gm.allCubeDict[key].gameObject);
					gm.allCubeDict.Remove(key);
				} else if (type != -1) {
					gm.allCubeDict[key].type = type;
				}
			}
		}
		Wait(1);
	}

	// The board's colours, a row a string, as SetBoard takes them.
	public static string Row(int y) {
		string row = "";
		for (int x = 0; x < GameManager.SPACEW; x++) {
			int type = Control.gameManager.spaceData[y, x].type;
			row += type == -1 ? "." : type.ToString();
		}
		return row;
	}

	public static GameObject Cube(int x, int y) {
		return Control.gameManager.allCubeDict[y * GameManager.SPACEH + x].gameObject;
	}

	// Taps the cube at board cell x, y where the camera shows it.
	public static void ClickCube(int x, int y, int settle = 60) {
		Vector3 p = GameObject.Find("Main Camera").camera.WorldToScreenPoint(Cube(x, y).transform.position);
		Host.Click(p.x, Screen.height - p.y);
		Wait(settle);
	}

	public static string Save(string file = "font3.dat") {
		return Resource.S_DIR + file;
	}
}
