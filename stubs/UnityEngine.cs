// Stand-in fuer die Unity-Engine: nur was die Skripte in src/ aufrufen. Die Szene ist die Liste GameObject.Scene.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		// Neues GameObject in der Szene mit neuen Komponenten derselben Typen
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			// Unlike Unity, which copies the original with its field values and child objects,
			// this stub only adds fresh components of the same types, with default field values,
			// to a new object.
			GameObject clone = new GameObject(source.name + "(Clone)");
			foreach(Component c in source.components)
				clone.AddComponent(c.GetType());
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	public class GameObject : Object {
		public static List<GameObject> Scene = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Scene.Add(this);
		}

		public T GetComponent<T>() {
			// The Transform is not in components here, so GetComponent<Transform> gives null,
			// whereas Unity returns the transform.
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(System.Type type) {
			Component c = (Component)System.Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) {
			return Scene.Find(go => go.name == name);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public List<Transform> children = new List<Transform>();

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int i) {
			return children[i];
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion { w = 1 };
		public float x, y, z, w;

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double half = angle * System.Math.PI / 360;
			float s = (float)(System.Math.Sin(half) / System.Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
			return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = (float)System.Math.Cos(half) };
		}
	}

	public struct Color {
		public float r, g, b;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public static class Mathf {
		public static int Abs(int value) {
			return System.Math.Abs(value);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	// Achsen, Maus und Time.deltaTime setzt, wer den Player spielt
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		public static float GetAxis(string name) {
			// An axis that was never set gives 0 here; Unity throws for an axis that is not
			// defined.
			return axes.GetValueOrDefault(name);
		}
	}

	public class Material {
		public Color color = new Color(1, 1, 1);
	}

	public class MeshRenderer : Component {
		public Material material = new Material();
	}

	public static class Resources {
		// Resources/path: eine Komponente je Zeile; ein Asset ausserhalb der Szene
		public static Object Load(string path) {
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			if(!File.Exists(file))
				return null;
			GameObject prefab = new GameObject(path);
			GameObject.Scene.Remove(prefab);
			foreach(string line in File.ReadLines(file))
				prefab.AddComponent(System.Type.GetType(line) ?? System.Type.GetType("UnityEngine." + line));
			return prefab;
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Returns the first Camera in the scene whatever its tag, unlike Unity, which looks for an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return GameObject.Scene.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		// Draufsicht auf 640x480 Punkte, 40 je Welteinheit
		public Ray ScreenPointToRay(Vector3 pos) {
			Vector3 cam = transform.position;
			return new Ray { origin = new Vector3(cam.x + (pos.x - 320) / 40, cam.y, cam.z + (pos.y - 240) / 40), direction = new Vector3(0, -1, 0) };
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		// Jedes Objekt mit MeshRenderer ist eine Kugel mit Radius 1
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			Vector3 d = ray.direction;
			foreach(GameObject go in GameObject.Scene) {
				if(go.GetComponent<MeshRenderer>() == null)
					continue;
				Vector3 c = go.transform.position;
				float ox = ray.origin.x - c.x, oy = ray.origin.y - c.y, oz = ray.origin.z - c.z;
				float b = ox * d.x + oy * d.y + oz * d.z;
				float disc = b * b - (ox * ox + oy * oy + oz * oz - 1);
				float t = disc < 0 ? -1 : -b - (float)System.Math.Sqrt(disc);
				if(t >= 0 && t <= maxDistance) {
					maxDistance = t;
					hit.transform = go.transform;
				}
			}
			return hit.transform != null;
		}
	}
}
