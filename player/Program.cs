// The start: does the host's part. It loads a scene as the engine would hold it, then plays the
// commands typed on standard input, one a line:
//   wait N       runs N frames
//   click X Y    presses the left mouse at GUI point X,Y for a frame, releases it the next
//   key Escape   holds a key for a frame
//   pause        sends OnApplicationPause(true) to every behaviour; resume sends false
//   screen       prints what the last frame showed
// Blank lines and lines that start with # are skipped. It ends at the end of input or after
// Application.Quit.
using System;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		string scene = "Main";
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--seed") {
				UnityEngine.Random.seed = int.Parse(args[++i]);
			} else {
				scene = args[i];
			}
		}
		LoadScene(scene);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			Play(line.Trim());
		}
	}

	// The scene's objects in the order a scene holds them, before any Awake: the camera, then the
	// light ball and the control object, or, for Test, the test object.
	public static void LoadScene(string scene) {
		Host.Reset();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 6.5f, -10);
		Camera cam = camera.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 8;
		if (scene == "Test") {
			new GameObject("Test").AddComponent<Test>();
			return;
		}
		new GameObject("LightBall").AddComponent<LightBallScript>();
		new GameObject("Control").AddComponent<Control>();
	}

	public static void Play(string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || word[0].StartsWith("#")) {
			return;
		}
		if (word[0] == "wait") {
			for (int i = int.Parse(word[1]); i > 0 && !Host.quit; i--) {
				Host.Frame();
			}
		} else if (word[0] == "click") {
			Host.Click(float.Parse(word[1]), float.Parse(word[2]));
		} else if (word[0] == "key") {
			Host.Key(Enum.Parse<KeyCode>(word[1]));
		} else if (word[0] == "pause" || word[0] == "resume") {
			Host.Pause(word[0] == "pause");
		} else if (word[0] == "screen") {
			Host.Drawn.ForEach(Console.WriteLine);
			Camera cam = GameObject.Find("Main Camera").camera;
			foreach (GameObject go in Host.Rendered()) {
				Vector3 p = cam.WorldToScreenPoint(go.transform.position);
				Renderer r = go.renderer;
				Console.WriteLine("object " + go.name + " " + r.material.name + " " + Math.Round(p.x) + " " + Math.Round(Screen.height - p.y)
					+ " " + go.transform.position + " " + r.material.color.a.ToString("0.##") + " " + r.enabled);
			}
		} else {
			Console.WriteLine("unknown command: " + line);
		}
	}
}
