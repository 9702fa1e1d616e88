// Stand-in for the engine's immediate-mode GUI, screen and input. Nothing is drawn: each texture,
// button, toggle and window is recorded with its place on the screen for the host to report, and
// a button or toggle answers the release of the left mouse inside it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();

		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	// What one OnGUI pass drew: kind, texture name, and place on the screen.
	public class Drawn {
		public string kind;
		public string name;
		public Rect rect;

		public override string ToString() {
			return kind + " " + name + " " + rect.x + " " + rect.y + " " + rect.width + " " + rect.height;
		}
	}

	public static class GUI {
		public delegate void WindowFunction(int id);

		public static Color color = Color.white;
		public static Matrix4x4 matrix;

		private class OpenWindow {
			public int id;
			public Rect rect;
			public WindowFunction func;
		}

		internal static List<Drawn> drawn = new List<Drawn>();
		private static List<OpenWindow> windows = new List<OpenWindow>();
		private static List<Rect> lastWindows = new List<Rect>();
		private static bool hasClick;
		private static bool windowsOnly;
		private static bool inWindow;
		private static Rect clip;

		// The frame's release of the left mouse, if any, is the one event of this pass. A point
		// inside a window drawn in the previous frame reaches only windows.
		internal static void BeginPass() {
			drawn = new List<Drawn>();
			windows.Clear();
			hasClick = Input.GetMouseButtonUp(0);
			windowsOnly = lastWindows.Exists(r => r.Contains(Input.guiPoint));
		}

		// Window functions run after every OnGUI, the front (last drawn) first, in the window's
		// coordinates and clipped to it.
		internal static void RunWindows() {
			lastWindows = windows.ConvertAll(w => w.rect);
			inWindow = true;
			for (int i = windows.Count - 1; i >= 0; i--) {
				clip = windows[i].rect;
				windows[i].func(windows[i].id);
			}
			inWindow = false;
		}

		private static Rect Place(Rect r) {
			if (!inWindow) {
				return r;
			}
			float x = Math.Max(clip.x + r.x, clip.x);
			float y = Math.Max(clip.y + r.y, clip.y);
			float right = Math.Min(clip.x + r.x + r.width, clip.x + clip.width);
			float bottom = Math.Min(clip.y + r.y + r.height, clip.y + clip.height);
			return new Rect(x, y, right - x, bottom - y);
		}

		private static Rect Record(string kind, Texture t, string text, Rect position) {
			Rect r = Place(position);
			if (r.width > 0 && r.height > 0) {
				Drawn d = new Drawn();
				d.kind = kind;
				d.name = t != null ? t.name : (text == "" ? "-" : text);
				d.rect = r;
				drawn.Add(d);
			}
			return r;
		}

		private static bool Clicked(Rect r) {
			if (!hasClick || (windowsOnly && !inWindow) || r.width <= 0 || r.height <= 0 || !r.Contains(Input.guiPoint)) {
				return false;
			}
			hasClick = false;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image) {
			if (image != null) {
				Record("texture", image, "", position);
			}
		}

		public static bool Button(Rect position, string text) {
			return Button(position, text, GUIStyle.none);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			return Clicked(Record("button", style.normal.background, text, position));
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) {
			Rect r = Record("toggle", value ? style.onNormal.background : style.normal.background, text, position);
			return Clicked(r) ? !value : value;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) {
			Record("window", null, "", clientRect);
			OpenWindow w = new OpenWindow();
			w.id = id;
			w.rect = clientRect;
			w.func = func;
			windows.Add(w);
			return clientRect;
		}

		// Every caller brings forward the window it has just drawn, which is the front one already.
		public static void BringWindowToFront(int windowID) {
		}
	}

	public static class GUIUtility {
		// Rotation is only drawing, which the stand-in does not do.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
		}
	}

	public static class Screen {
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public enum KeyCode {
		None,
		Escape
	}

	// The host sets what is pressed for a frame.
	public static class Input {
		internal static bool mouseDown;
		internal static bool mouseUp;
		internal static KeyCode keyDown;
		internal static Vector2 guiPoint;

		// Origin at the bottom left of the screen.
		public static Vector3 mousePosition {
			get { return new Vector3(guiPoint.x, Screen.height - guiPoint.y, 0); }
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown(KeyCode key) {
			return key != KeyCode.None && key == keyDown;
		}
	}
}
