// Stand-in for the engine's asset loading and audio. Assets are read from the Resources folder
// beside the assemblies; a sound prints a line instead of playing, and ends at once.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		// A missing file gives null; the same path gives the same object.
		public static Object Load(string path, Type systemTypeInstance) {
			Object asset;
			if (!loaded.TryGetValue(path, out asset)) {
				asset = Read(path);
				if (asset == null) {
					return null;
				}
				loaded[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		private static Object Read(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".png")) {
				return Texture2D.FromPng(name, File.ReadAllBytes(file + ".png"));
			}
			if (File.Exists(file + ".bytes")) {
				TextAsset text = new TextAsset();
				text.name = name;
				text.bytes = File.ReadAllBytes(file + ".bytes");
				return text;
			}
			if (File.Exists(file + ".wav")) {
				AudioClip clip = new AudioClip();
				clip.name = name;
				return clip;
			}
			if (File.Exists(file + ".prefab")) {
				GameObject template = new GameObject(name, false);
				template.AddComponent<Renderer>().material = new Material(name);
				template.AddComponent<BoxCollider>();
				return template;
			}
			return null;
		}

		// Loaded assets stay, as an asset that is still used would be loaded again.
		public static void UnloadAsset(Object assetToUnload) {
		}
	}

	public class TextAsset : Object {
		public byte[] bytes;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public bool isPlaying { get { return false; } }

		public void Play() {
			if (clip != null) {
				Console.WriteLine("audio: " + clip.name);
			}
		}

		public void Stop() {
		}
	}
}
