// A stand-in for the Unity engine, which these machines lack: its static services. The renderer is not
// rebuilt: GUI, Gizmos and Debug write each call down in Engine.drawn, the list of what the frame drew.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Physics {
		// Ray against the boxes of the enabled, non-trigger colliders of active objects, leaving out a box
		// that holds the origin.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			// hitInfo stays empty, where Unity fills in the point, distance and collider hit.
			hitInfo = new RaycastHit();
			foreach (GameObject o in Engine.objects) {
				Collider c = o.collider;
				if (!o.active || !c || !c.enabled || c.isTrigger) continue;
				Bounds box = c.bounds;
				bool inside = true;
				float near = 0, far = maxDistance;
				for (int axis = 0; axis < 3; axis++) {
					float from = origin[axis] - box.center[axis], extent = box.extents[axis];
					float step = direction[axis] / direction.magnitude;
					if (Math.Abs(from) > extent) inside = false;
					if (step == 0) {
						if (Math.Abs(from) > extent) far = -1;
						continue;
					}
					float t1 = (-extent - from) / step, t2 = (extent - from) / step;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far) return true;
			}
			return false;
		}

		public static bool Linecast (Vector3 start, Vector3 end) {
			RaycastHit hit;
			return Raycast(start, end - start, out hit, (end - start).magnitude);
		}
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Input {
		public static bool GetKeyUp (KeyCode key) { return Engine.keyUp == key; }
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	public static class Application {
		public static int loadedLevel;

		/// <summary>
		/// Only clears the world and records the index; no scene is loaded, unlike Unity.
		/// </summary>
		public static void LoadLevel (int index) {
			foreach (GameObject o in Engine.objects.ToArray()) Object.Destroy(o);
			loadedLevel = index;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static bool HasKey (string key) { return ints.ContainsKey(key); }
		/// <summary>
		/// A missing key throws here, where Unity returns 0.
		/// </summary>
		public static int GetInt (string key) { return ints[key]; }
		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class QualitySettings {
		static int level;
		public static int GetQualityLevel () { return level; }
		public static void SetQualityLevel (int index) { level = index; }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range (int min, int max) { return random.Next(min, max); }

		public static Vector3 onUnitSphere {
			get {
				double z = 2 * random.NextDouble() - 1, angle = 2 * Math.PI * random.NextDouble(), r = Math.Sqrt(1 - z * z);
				return new Vector3((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)), (float)z);
			}
		}
	}

	public static class GUI {
		public static GUISkin skin;

		public static bool Button (Rect position, string text) {
			Engine.Draw("button", position, text);
			return Engine.click.HasValue && position.Contains(Engine.click.Value);
		}

		public static bool Button (Rect position, Texture image) { return Button(position, image?.name); }
		public static void DrawTexture (Rect position, Texture image) { Engine.Draw("texture", position, image); }
		public static void DrawTextureWithTexCoords (Rect position, Texture image, Rect texCoords) { Engine.Draw("texture", position, image, texCoords); }
		public static void Label (Rect position, string text) { Engine.Draw("label", position, text); }
		public static void Label (Rect position, Texture image) { Engine.Draw("label", position, image); }
		public static void Label (Rect position, GUIContent content) { Engine.Draw("label", position, content.text, content.image); }
		public static void Box (Rect position, string text) { Engine.Draw("box", position, text); }
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawCube (Vector3 center, Vector3 size) { Engine.Draw("cube", center, size, color); }
		public static void DrawWireCube (Vector3 center, Vector3 size) { Engine.Draw("wire cube", center, size, color); }
	}

	public static class Debug {
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { Engine.Draw("ray", start, dir, color); }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { Engine.Draw("line", start, end, color); }
		public static void LogError (object message) { Engine.Draw("error", message); }
	}
}
