// Stand-in for the engine's renderer, camera, textures and physics. Nothing is drawn: renderers
// keep their material and state for the host to report, the orthographic camera maps screen to
// world, and a ray hits the unit boxes of objects that have a collider.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine {
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5;

		private float UnitsPerPixel() {
			return orthographicSize * 2 / Screen.height;
		}

		/// <summary>
		/// Maps as an orthographic camera whether or not orthographic is set, unlike Unity, which
		/// casts a perspective ray from the camera when it is not set.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 c = transform.position;
			float u = UnitsPerPixel();
			Vector3 origin = new Vector3(c.x + (position.x - Screen.width / 2f) * u, c.y + (position.y - Screen.height / 2f) * u, c.z);
			return new Ray(origin, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 c = transform.position;
			float u = UnitsPerPixel();
			return new Vector3((position.x - c.x) / u + Screen.width / 2f, (position.y - c.y) / u + Screen.height / 2f, position.z - c.z);
		}
	}

	public class Renderer : Component {
		public Material material;
		public bool enabled = true;
	}

	public class Material {
		public string name;
		public Color color = Color.white;
		public Shader shader;

		public Material(string name) {
			this.name = name;
		}

		public Material(Material source) {
			name = source.name;
			color = source.color;
			shader = source.shader;
		}
	}

	public class Shader {
		public string name;

		/// <summary>
		/// Returns a new shader for any name and never null, unlike Unity, which returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name) {
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
	}

	public class Rigidbody : Component {
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity);
		}

		// The nearest unit box, centred on its object, that the ray enters within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (GameObject go in Host.objects) {
				Collider c = go.GetComponent<Collider>();
				if (c == null || !go.activeSelf) {
					continue;
				}
				float t = Enter(ray, go.transform.position);
				if (t >= 0 && t <= distance && (!hit || t < hitInfo.distance)) {
					hit = true;
					hitInfo.collider = c;
					hitInfo.distance = t;
				}
			}
			return hit;
		}

		private static float Enter(Ray ray, Vector3 centre) {
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { centre.x, centre.y, centre.z };
			// Because near starts at 0, a ray that begins inside a box hits it at distance 0,
			// unlike Unity, which does not detect a collider that contains the ray's origin.
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-6f) {
					if (Math.Abs(o[i] - c[i]) > 0.5f) {
						return -1;
					}
					continue;
				}
				float t1 = (c[i] - 0.5f - o[i]) / d[i];
				float t2 = (c[i] + 0.5f - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	public enum TextureFormat {
		RGB24
	}

	// Pixels run row by row from the bottom left, as in the engine.
	public class Texture2D : Texture {
		private Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) {
		}

		internal static Texture2D FromPng(string name, byte[] png) {
			ImageResult image = ImageResult.FromMemory(png, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			Texture2D tex = new Texture2D(image.Width, image.Height);
			tex.name = name;
			for (int y = 0; y < image.Height; y++) {
				for (int x = 0; x < image.Width; x++) {
					int i = ((image.Height - 1 - y) * image.Width + x) * 4;
					tex.pixels[y * image.Width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
				}
			}
			return tex;
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) {
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels(Color[] colors) {
			Array.Copy(colors, pixels, pixels.Length);
		}

		public void Apply() {
		}

		// Nothing is rendered, so the screen reads as black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
			for (int y = 0; y < (int)source.height; y++) {
				for (int x = 0; x < (int)source.width; x++) {
					pixels[(destY + y) * width + destX + x] = new Color(0, 0, 0, 1);
				}
			}
		}

		public byte[] EncodeToPNG() {
			byte[] data = new byte[width * height * 4];
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					Color c = pixels[(height - 1 - y) * width + x];
					int i = (y * width + x) * 4;
					data[i] = (byte)(c.r * 255);
					data[i + 1] = (byte)(c.g * 255);
					data[i + 2] = (byte)(c.b * 255);
					data[i + 3] = (byte)(c.a * 255);
				}
			}
			MemoryStream stream = new MemoryStream();
			new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}
	}
}
