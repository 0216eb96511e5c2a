// A stand-in for the Unity engine, which these machines lack: its objects and components, with only the
// members that the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }

		public override string ToString () { return name; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only this object and shallow copies of its components are made; unlike Unity, which
			// copies the children too, the copy starts with none.
			GameObject copy = (GameObject)original.MemberwiseClone();
			copy.name += "(Clone)";
			copy.components = copy.components.ConvertAll(c => {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				return clone;
			});
			copy.transform.children = new List<Transform>();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.objects.Add(copy);
			return copy;
		}

		/// <summary>
		/// The object leaves the world at once, where Unity destroys it only after the current
		/// update.
		/// </summary>
		public static void Destroy (Object o) {
			GameObject gameObject = o as GameObject;
			if (gameObject != null) {
				gameObject.components.ForEach(c => c.destroyed = true);
				Engine.objects.Remove(gameObject);
			}
			o.destroyed = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool active = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public GameObject gameObject { get { return this; } }

		public void SetActive (bool value) { active = value; }

		public void SetActiveRecursively (bool value) {
			active = value;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(value);
		}

		public Component GetComponent (Type type) { return components.Find(type.IsInstanceOfType); }

		public Component[] GetComponents (Type type) { return components.FindAll(type.IsInstanceOfType).ToArray(); }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find (string name) { return Engine.objects.Find(o => o.active && o.name == name); }

		/// <summary>
		/// A name no component has is skipped silently, where Unity logs an error for a message
		/// with no receiver by default.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (Component component in GetComponents(typeof(MonoBehaviour))) {
				var method = component.GetType().GetMethod(methodName);
				if (method != null) method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public string tag { get { return gameObject.tag; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool wasEnabled, started;
	}

	public class MonoBehaviour : Behaviour { }

	// Rotation is a heading about the vertical axis only; positions are world positions.
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();

		public Transform parent { set { value.children.Add(this); } }

		public Vector3 forward { get { double h = rotation.heading * Math.PI / 180; return new Vector3((float)Math.Sin(h), 0, (float)Math.Cos(h)); } }
		public Vector3 right { get { double h = rotation.heading * Math.PI / 180; return new Vector3((float)Math.Cos(h), 0, -(float)Math.Sin(h)); } }

		public void LookAt (Vector3 point) {
			rotation.heading = (float)(Math.Atan2(point.x - position.x, point.z - position.z) * 180 / Math.PI);
		}

		public void Rotate (Vector3 axis, float angle) { rotation.heading += axis.y * angle; }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) { Engine.Draw("sound", clip); }
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
	}

	public class AudioClip : Object { }

	public class Texture : Object { }

	public class GUISkin : Object { }
}
