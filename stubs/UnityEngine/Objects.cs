// Stand-in for the engine's object model: objects, game objects, components and behaviours. The
// scene they live in and the frame that runs them are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// The object goes at the end of the frame; a destroyed object compares equal to null.
		public static void Destroy(Object obj) {
			Host.Destroy(obj);
		}

		// The stand-in loads no other scene, so every object already lives on.
		public static void DontDestroyOnLoad(Object target) {
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component c in source.components) {
				if (c is Renderer) {
					clone.AddComponent<Renderer>().material = new Material(((Renderer)c).material);
				} else if (c is Collider) {
					clone.AddComponent<BoxCollider>();
				}
			}
			return clone;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		private bool active = true;

		public GameObject(string name) : this(name, true) {
		}

		// Templates that Resources loads are not in the scene: nothing finds, runs or draws them.
		internal GameObject(string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			AddComponent<Transform>();
			if (inScene) {
				Host.objects.Add(this);
			}
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public bool activeSelf { get { return active; } }

		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		// A behaviour is woken at once.
		public Component AddComponent(Type componentType) {
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && inScene) {
				Host.behaviours.Add((MonoBehaviour)c);
				Host.Send(c, "Awake");
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}

		public static GameObject Find(string name) {
			return Host.objects.Find(o => o.activeSelf && !o.destroyed && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Host.objects.Find(o => o.activeSelf && !o.destroyed && o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.FindAll(o => o.activeSelf && !o.destroyed && o.tag == tag).ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<Renderer>().material = new Material(type.ToString());
			go.AddComponent<BoxCollider>();
			return go;
		}
	}

	public enum PrimitiveType {
		Cube
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs the routine to its first yield; WaitForEndOfFrame resumes it at the end of the
		// frame, anything else in the next frame.
		public void StartCoroutine(IEnumerator routine) {
			Host.Step(routine);
		}
	}

	public class WaitForEndOfFrame {
	}
}
