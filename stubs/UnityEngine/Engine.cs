// A stand-in for the Unity engine, which these machines lack: the host's part. It holds the scene's objects
// and runs one frame a call, as Unity's player loop does, finding the scripts' methods by name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> drawn = new List<string>();
		public static KeyCode? keyUp;
		public static Vector2? click;
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Draw (params object[] parts) { drawn.Add(string.Join(" ", parts)); }

		public static void Frame (float length) {
			drawn.Clear();
			Time.deltaTime = length * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (GameObject o in objects.ToArray())
				foreach (Behaviour b in Scripts(o)) {
					bool enabledNow = o.active && b.enabled;
					if (enabledNow && !b.wasEnabled) {
						Call(b, "OnEnable");
						if (!b.started) {
							b.started = true;
							Call(b, "Start");
						}
					}
					b.wasEnabled = enabledNow;
				}

			// Trigger contacts begin and end between a trigger and a non-trigger collider of active objects.
			List<Collider> colliders = objects.Where(o => o.active && o.collider && o.collider.enabled).Select(o => o.collider).ToList();
			var touching = new HashSet<(Collider, Collider)>();
			// No Rigidbody is required here, unlike Unity, where a trigger message needs one on
			// either object.
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider other in colliders.Where(c => !c.isTrigger))
					if (Overlap(trigger.bounds, other.bounds)) touching.Add((trigger, other));
			foreach (var pair in touching.Except(contacts)) Touch(pair, "OnTriggerEnter");
			foreach (var pair in contacts.Except(touching)) Touch(pair, "OnTriggerExit");
			contacts = touching;

			foreach (string method in new[] { "Update", "OnGUI" })
				foreach (GameObject o in objects.ToArray())
					foreach (Behaviour b in Scripts(o))
						if (o.active && b.enabled && b.started) Call(b, method);

			keyUp = null;
			click = null;
		}

		static Behaviour[] Scripts (GameObject o) { return o.components.OfType<Behaviour>().ToArray(); }

		static void Call (Component c, string method, params object[] args) {
			// GetMethod by name finds only public methods, so private message methods never run
			// here, unlike Unity, which calls them too.
			var m = c.GetType().GetMethod(method);
			if (!c.destroyed && m != null) m.Invoke(c, args);
		}

		static bool Overlap (Bounds a, Bounds b) {
			for (int axis = 0; axis < 3; axis++)
				if (System.Math.Abs(a.center[axis] - b.center[axis]) >= a.extents[axis] + b.extents[axis]) return false;
			return true;
		}

		static void Touch ((Collider, Collider) pair, string method) {
			foreach (Behaviour b in Scripts(pair.Item1.gameObject)) Call(b, method, pair.Item2);
			foreach (Behaviour b in Scripts(pair.Item2.gameObject)) Call(b, method, pair.Item1);
		}
	}
}
