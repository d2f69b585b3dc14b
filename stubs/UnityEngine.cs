// Stand-in for the UnityEngine API that the scripts in src/ call. It is not Unity: a plain engine
// that keeps the scene in memory and draws nothing. The frame loop is in Host.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A GameObject leaves the scene at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			// Anything but a GameObject is ignored here, unlike Unity, which also removes a
			// component or script passed to Destroy.
			if (obj is GameObject g)
				Host.destroyed.Add (g);
		}

		/// <summary>Copies a GameObject with its components (fields copied) and its children.</summary>
		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be copied, as the cast throws for anything else, unlike Unity,
			// which also instantiates a component by copying its object.
			return ((GameObject)original).Copy (null, "(Clone)");
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool gone;
		bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			Add (transform);
			Host.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Host.Activated (this, !was);
		}

		internal void Add (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour script) {
				script.state = 0;
				script.started = false;
				Host.pending.Add (script);
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T ();
			Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (string type)
		{
			return components.FirstOrDefault (c => c.GetType ().Name == type);
		}

		/// <summary>Itself, then its active children, depth first.</summary>
		internal IEnumerable<GameObject> Tree ()
		{
			yield return this;
			foreach (var child in transform.children.ToList ())
				if (child.gameObject.activeSelf)
					foreach (var g in child.gameObject.Tree ())
						yield return g;
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return Tree ().SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		/// <summary>Calls the method of that name, of any visibility, on each script of the object.</summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
				received |= script.Call (methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log ("Error: SendMessage " + methodName + " has no receiver on " + name);
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			SendMessage (methodName, null, options);
		}

		static IEnumerable<GameObject> Found ()
		{
			return Host.objects.Where (g => g.activeInHierarchy).ToList ();
		}

		public static GameObject Find (string name)
		{
			return Found ().FirstOrDefault (g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Found ().Where (g => g.tag == tag).ToArray ();
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		internal GameObject Copy (Transform parent, string suffix)
		{
			var copy = new GameObject (name + suffix) { tag = tag, active = active };
			copy.transform.SetParent (parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (var component in components)
				if (!(component is Transform))
					copy.Add (component.Clone ());
			foreach (var child in transform.children.ToList ())
				child.gameObject.Copy (copy.transform, "");
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag (string tag)
		{
			return gameObject.tag == tag;
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		internal Component Clone ()
		{
			// MemberwiseClone copies each field as it stands, so a copied script still points at
			// the original's objects, unlike Unity's Instantiate, which points references within
			// the copied hierarchy at their copies.
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour script && script.state == 2 && gameObject.activeInHierarchy)
					script.Call (value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// 0: made since the last step; 1: seen on an inactive object; 2: awake
		internal int state;
		internal bool started;

		public static void print (object message)
		{
			Debug.Log (message);
		}

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, -1);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.invokes.Add (new Host.Invocation { target = this, method = methodName, due = Host.time + time, rate = repeatRate });
		}

		public void CancelInvoke ()
		{
			Host.invokes.RemoveAll (i => i.target == this);
		}

		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}

		internal bool Call (string methodName, object value = null)
		{
			var method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			var args = method.GetParameters ().Length == 0 ? null : new[] { value };
			method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get; private set; }

		public void SetParent (Transform newParent)
		{
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		Vector3 ToParent (Vector3 point)
		{
			return localPosition + localRotation * new Vector3 (point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
		}

		Vector3 FromParent (Vector3 point)
		{
			var p = Quaternion.Inverse (localRotation) * (point - localPosition);
			return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		Vector3 ToWorld (Vector3 point)
		{
			return parent == null ? ToParent (point) : parent.ToWorld (ToParent (point));
		}

		Vector3 FromWorld (Vector3 point)
		{
			return FromParent (parent == null ? point : parent.FromWorld (point));
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.ToWorld (localPosition); }
			set { localPosition = parent == null ? value : parent.FromWorld (value); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		/// <summary>Turns by euler degrees about the local axes.</summary>
		public void Rotate (Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			Rotate (new Vector3 (xAngle, yAngle, zAngle));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		internal float this [int axis] { get { return axis == 0 ? x : axis == 1 ? y : z; } }

		internal float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>Degrees about z, then x, then y, as in Unity.</summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return Axis (0, 1, 0, y) * Axis (1, 0, 0, x) * Axis (0, 0, 1, z);
		}

		static Quaternion Axis (float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		internal static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	/// <summary>A translation, rotation and scale, applied to a point in that order backwards.</summary>
	public struct Matrix4x4
	{
		Vector3 translation, scale;
		Quaternion turn;

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4 { translation = pos, turn = q, scale = s };
		}

		public Vector3 MultiplyPoint (Vector3 point)
		{
			return translation + turn * new Vector3 (point.x * scale.x, point.y * scale.y, point.z * scale.z);
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class GUIStyle
	{
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction * (1 / direction.magnitude);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }

		public static float time { get { return (float)Host.time; } }

		/// <summary>
		/// Counts only the seconds that host steps have passed, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)Host.realTime; } }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return values.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return values.TryGetValue (key, out var v) && v is float f ? f : defaultValue;
		}

		public static void SetFloat (string key, float value)
		{
			values [key] = value;
		}

		public static void Save ()
		{
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>max is excluded.</summary>
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640, unlike Unity, which reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 960; } }

		public static int height { get { return 640; } }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Host.loaded; } }

		public static string loadedLevelName { get { return Host.loaded < 0 ? "" : Host.scenes [Host.loaded].name; } }

		public static void LoadLevel (int index)
		{
			Host.requested = index;
		}

		/// <summary>By the scene's name or its path.</summary>
		public static void LoadLevel (string name)
		{
			Host.requested = Host.scenes.FindIndex (s => s.name == name || Host.Path (s.name) == name);
			if (Host.requested < 0)
				throw new ArgumentException ("Scene '" + name + "' is not in the build");
		}

		public static void LoadLevelAsync (int index)
		{
			// Loads exactly as LoadLevel and returns nothing, unlike Unity, which returns an
			// AsyncOperation.
			LoadLevel (index);
		}

		/// <summary>No browser here: the URL goes to the log.</summary>
		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
		}

		/// <summary>Ends the host's run, never the process.</summary>
		public static void Quit ()
		{
			Host.quit = true;
		}
	}

	public static class Input
	{
		/// <summary>Pixels from the bottom left.</summary>
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown (int button)
		{
			// Only button 0 is ever down here; Unity also reports the right and middle buttons.
			return button == 0 && Host.mouseDown;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main {
			// Any Camera component counts, enabled or not, as long as its object is active, unlike
			// Unity, which picks the first enabled camera tagged MainCamera.
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		/// <summary>A perspective ray from the camera through the screen point, along its forward axis.</summary>
		public Ray ScreenPointToRay (Vector3 position)
		{
			float h = (float)Math.Tan (fieldOfView * Math.PI / 360);
			var direction = new Vector3 ((position.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height,
				                         (position.y / Screen.height * 2 - 1) * h, 1);
			return new Ray (transform.position, transform.rotation * direction);
		}
	}

	/// <summary>An axis-aligned box round its transform: position as centre, scale as size.</summary>
	public class Collider : Component
	{
	}

	public static class Physics
	{
		/// <summary>The nearest collider on an active object that the ray enters.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (var collider in Host.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Collider> ())) {
				Vector3 centre = collider.transform.position, size = collider.transform.localScale;
				float enter = 0, exit = float.MaxValue, side = 0;
				int face = -1;
				for (int axis = 0; axis < 3 && enter <= exit; axis++) {
					float o = ray.origin [axis], d = ray.direction [axis];
					float low = centre [axis] - size [axis] / 2, high = centre [axis] + size [axis] / 2;
					if (d == 0) {
						if (o < low || o > high)
							exit = -1;
						continue;
					}
					float t1 = (low - o) / d, t2 = (high - o) / d;
					if (t1 > enter && t1 < t2 || t2 > enter && t2 < t1) {
						enter = Math.Min (t1, t2);
						face = axis;
						side = t1 < t2 ? -1 : 1;
					}
					exit = Math.Min (exit, Math.Max (t1, t2));
				}
				if (face < 0 || enter > exit || enter >= nearest)
					continue;
				nearest = enter;
				hit.point = ray.origin + ray.direction * enter;
				hit.normal = new Vector3 (face == 0 ? side : 0, face == 1 ? side : 0, face == 2 ? side : 0);
			}
			return nearest < float.MaxValue;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			// Only sets the flag and plays nothing; isPlaying stays true until Stop, whereas in
			// Unity it turns false once a non-looping clip ends.
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	/// <summary>Box and Label add their text to Host.drawn; Button is true in the frame in which the
	/// mouse went down inside its rect under matrix. Rects count from the top left.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix;

		public static void Box (Rect position, string text, GUIStyle style)
		{
			Host.drawn.Add (text);
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Host.drawn.Add (text);
		}

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			Vector3 from = matrix.MultiplyPoint (new Vector3 (position.x, position.y, 0));
			Vector3 to = matrix.MultiplyPoint (new Vector3 (position.x + position.width, position.y + position.height, 0));
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			// True in the frame the press began, unlike Unity, whose button reports a click when
			// the mouse is released inside it.
			return Host.mouseDown && x >= from.x && x < to.x && y >= from.y && y < to.y;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string path;
	}

	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Application.LoadLevel (sceneName);
		}

		public static Scene GetSceneAt (int index)
		{
			// index is ignored and the one loaded scene is returned, whereas Unity returns the
			// loaded scene at that index.
			return new Scene { path = Host.Path (Application.loadedLevelName) };
		}
	}
}
