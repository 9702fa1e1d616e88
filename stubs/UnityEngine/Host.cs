// Stand-in for the engine's player loop: the scene's objects and behaviours, the frame that runs
// their messages, and the input, pause and quit that the host hands on. Also Time, Application
// and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static List<Object> toDestroy = new List<Object>();
		private static List<IEnumerator> endOfFrame = new List<IEnumerator>();
		private static List<IEnumerator> nextFrame = new List<IEnumerator>();

		// Set by Application.Quit; the host ends after the frame.
		public static bool quit;

		// What the last frame's OnGUI pass drew.
		public static List<Drawn> Drawn { get { return GUI.drawn; } }

		// Every object in the scene that a renderer draws.
		public static List<GameObject> Rendered() {
			return objects.FindAll(o => o.activeSelf && o.renderer != null);
		}

		// Empties the scene, for a new one.
		public static void Reset() {
			objects.Clear();
			behaviours.Clear();
			toDestroy.Clear();
			endOfFrame.Clear();
			nextFrame.Clear();
			GUI.drawn.Clear();
			quit = false;
		}

		// One frame: Starts, Updates (creation order), one OnGUI pass, the GUI windows, the
		// coroutines waiting for the end of the frame, then the destroys. Behaviours added during
		// the frame start in the next.
		public static void Frame() {
			List<MonoBehaviour> running = behaviours.FindAll(b => !b.destroyed);
			foreach (MonoBehaviour b in running) {
				if (Runs(b) && !b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in running) {
				if (Runs(b) && b.started) {
					Send(b, "Update");
				}
			}
			List<IEnumerator> resumed = new List<IEnumerator>(nextFrame);
			nextFrame.Clear();
			resumed.ForEach(Step);
			GUI.BeginPass();
			foreach (MonoBehaviour b in running) {
				if (Runs(b) && b.started) {
					Send(b, "OnGUI");
				}
			}
			GUI.RunWindows();
			resumed = new List<IEnumerator>(endOfFrame);
			endOfFrame.Clear();
			resumed.ForEach(Step);
			foreach (Object o in toDestroy) {
				o.destroyed = true;
				if (o is GameObject) {
					((GameObject)o).components.ForEach(c => c.destroyed = true);
					objects.Remove((GameObject)o);
				}
			}
			behaviours.RemoveAll(b => b.destroyed);
			toDestroy.Clear();
		}

		// Presses the left mouse at a GUI point (origin top left) for a frame, and releases it in
		// the next.
		public static void Click(float x, float y) {
			Input.guiPoint = new Vector2(x, y);
			Input.mouseDown = true;
			Frame();
			Input.mouseDown = false;
			Input.mouseUp = true;
			Frame();
			Input.mouseUp = false;
		}

		// Holds a key for a frame.
		public static void Key(KeyCode key) {
			Input.keyDown = key;
			Frame();
			Input.keyDown = KeyCode.None;
		}

		public static void Pause(bool pause) {
			foreach (MonoBehaviour b in behaviours.FindAll(b => Runs(b))) {
				Send(b, "OnApplicationPause", pause);
			}
		}

		// Calls a named method of every behaviour on the object, as a message from the device.
		public static void SendMessage(string objectName, string methodName, string message) {
			GameObject go = GameObject.Find(objectName);
			if (go != null) {
				go.components.FindAll(c => c is MonoBehaviour).ForEach(c => Send(c, methodName, message));
			}
		}

		private static bool Runs(MonoBehaviour b) {
			return !b.destroyed && b.enabled && b.gameObject.activeSelf;
		}

		// Messages are private methods, found by name.
		internal static void Send(Component target, string message, params object[] args) {
			MethodInfo m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(target, args);
			}
		}

		internal static void Step(IEnumerator routine) {
			if (routine.MoveNext()) {
				(routine.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add(routine);
			}
		}

		internal static void Destroy(Object obj) {
			if (obj != null && !toDestroy.Contains(obj)) {
				toDestroy.Add(obj);
			}
		}
	}

	public static class Time {
		public static float deltaTime { get { return 1 / 30f; } }
	}

	public static class Application {
		public static int targetFrameRate;

		public static void Quit() {
			Host.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
