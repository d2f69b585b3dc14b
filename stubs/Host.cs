// Stand-in for the engine's host part: the scenes in build order and the frame loop that Unity
// runs, plus the few calls a host makes for the player (mouse press, UI control, physics trigger).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject> ();
		internal static int loaded = -1, requested = -1;
		internal static double time, realTime;
		internal static bool mouseDown;
		static bool click;

		/// <summary>What GUI.Box and GUI.Label drew in the last frame.</summary>
		public static readonly List<string> drawn = new List<string> ();

		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public static bool quit;

		/// <summary>Back to a new start: no scenes, objects, time or saved preferences.</summary>
		public static void Reset ()
		{
			scenes.Clear ();
			Unload ();
			loaded = requested = -1;
			time = realTime = 0;
			Time.timeScale = 1;
			quit = click = mouseDown = false;
			PlayerPrefs.DeleteAll ();
		}

		/// <summary>Lists a scene in build order, with the method that builds its objects.</summary>
		public static void AddScene (string name, Action build)
		{
			scenes.Add ((name, build));
		}

		internal static string Path (string name)
		{
			return "Assets/" + name + ".unity";
		}

		/// <summary>Ends the scene's objects and builds the scene at that index.</summary>
		public static void Load (int index)
		{
			foreach (var script in Scripts ())
				if (Running (script))
					script.Call ("OnDisable");
			Unload ();
			loaded = index;
			scenes [index].build ();
		}

		static void Unload ()
		{
			foreach (var g in objects)
				g.gone = true;
			objects.Clear ();
			pending.Clear ();
			invokes.Clear ();
			destroyed.Clear ();
			drawn.Clear ();
		}

		static List<MonoBehaviour> Scripts ()
		{
			return objects.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		/// <summary>Awake and enabled, on an active object still in the scene.</summary>
		static bool Running (MonoBehaviour script)
		{
			return script.state == 2 && script.enabled && script.gameObject.activeInHierarchy && !script.gameObject.gone;
		}

		static void Each (string message, bool started)
		{
			foreach (var script in Scripts ())
				if (Running (script) && script.started == started) {
					script.started = true;
					if (message == "OnGUI")
						GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, Vector3.one);
					script.Call (message);
				}
		}

		static void Wake (MonoBehaviour script)
		{
			script.state = 2;
			script.Call ("Awake");
			if (script.enabled)
				script.Call ("OnEnable");
		}

		/// <summary>SetActive changed whether the object is active in the hierarchy.</summary>
		internal static void Activated (GameObject g, bool on)
		{
			foreach (var script in g.Tree ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ()) {
				if (on && script.state == 1)
					Wake (script);
				else if (script.state == 2 && script.enabled)
					script.Call (on ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>One frame of that many seconds.</summary>
		public static void Step (float seconds)
		{
			mouseDown = click;
			click = false;
			var made = pending.ToList ();
			pending.Clear ();
			foreach (var script in made)
				if (script.state == 0 && !script.gameObject.gone) {
					if (script.gameObject.activeInHierarchy)
						Wake (script);
					else
						script.state = 1;
				}
			Each ("Start", false);
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			realTime += seconds;
			Each ("Update", true);
			for (Invocation due; (due = invokes.Where (i => i.due <= time).OrderBy (i => i.due).FirstOrDefault ()) != null;) {
				if (due.rate > 0)
					due.due += due.rate;
				else
					invokes.Remove (due);
				if (!due.target.gameObject.gone)
					due.target.Call (due.method);
			}
			Each ("LateUpdate", true);
			drawn.Clear ();
			Each ("OnGUI", true);
			foreach (var g in destroyed.ToList ()) {
				g.transform.SetParent (null);
				foreach (var o in Everything (g)) {
					o.gone = true;
					objects.Remove (o);
				}
			}
			destroyed.Clear ();
			mouseDown = false;
			if (requested >= 0) {
				int index = requested;
				requested = -1;
				Load (index);
			}
		}

		static IEnumerable<GameObject> Everything (GameObject g)
		{
			return new[] { g }.Concat (g.transform.children.SelectMany (c => Everything (c.gameObject)));
		}

		/// <summary>Frames at 60 a second for that many seconds, or until the game quits.</summary>
		public static void Run (float seconds)
		{
			for (int frame = 0; frame < Math.Round (seconds * 60) && !quit; frame++)
				Step (1 / 60f);
		}

		/// <summary>A mouse press in the next step, in pixels from the bottom left.</summary>
		public static void Click (float x, float y)
		{
			Input.mousePosition = new Vector3 (x, y, 0);
			click = true;
		}

		/// <summary>The player uses a UI control: where it is active and interactable, change (say, a
		/// new value) is made and the handlers that the scene names for it are called, as Unity's
		/// event system would.</summary>
		public static bool Use (Selectable control, Action change = null)
		{
			if (!control.gameObject.activeInHierarchy || !control.interactable)
				return false;
			change?.Invoke ();
			control.listeners?.Invoke ();
			return true;
		}

		/// <summary>Sends a physics trigger message (OnTriggerEnter, OnTriggerStay, OnTriggerExit)
		/// to each of the two objects with the other's collider.</summary>
		public static void Trigger (string message, GameObject a, GameObject b)
		{
			a.SendMessage (message, b.GetComponent<Collider> (), SendMessageOptions.DontRequireReceiver);
			b.SendMessage (message, a.GetComponent<Collider> (), SendMessageOptions.DontRequireReceiver);
		}
	}
}
