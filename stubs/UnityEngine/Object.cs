// Stands in for the Unity engine: objects, components and the transform hierarchy, with only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool gone;

		internal virtual bool Gone => gone;

		/// <summary>
		/// A destroyed object equals null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.Gone, bn = b is null || b.Gone;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// The object goes at the end of the frame, a GameObject with its children.
		/// </summary>
		public static void Destroy(Object o) {
			if (!(o is null)) Scene.doomed.Add(o);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject g = Copy((GameObject)original, null);
			g.name = original.name + "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			Scene.Activate(g);
			return g;
		}

		static GameObject Copy(GameObject src, Transform parent) {
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			Transform t = g.transform, st = src.transform;
			t.Attach(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				// A shallow copy: arrays and references to objects inside the original are shared
				// with it, whereas Unity's Instantiate copies serialized arrays and points inner
				// references at the copy.
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				if (k is MonoBehaviour m) m.awoken = m.started = false;
				g.components.Add(k);
			}
			foreach (Transform ch in st.children) Copy(ch.gameObject, t);
			return g;
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool Gone => gone || gameObject.gone;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);

		/// <summary>
		/// This object's and its active children's components.
		/// </summary>
		public T[] GetComponentsInChildren<T>() =>
			Scene.objects.Where(g => g.activeInHierarchy && g.transform.IsUnder(transform)).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Scene.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// A component added to an active object of the running scene gets Awake at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			// While a scene is loading, Awake waits until the whole build is done; Unity runs it
			// inside AddComponent.
			if (!Scene.loading && activeInHierarchy && Scene.objects.Contains(this)) Scene.Activate(this);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			// Switching an object off sends no OnDisable here, unlike Unity.
			active = value;
			if (!was && activeInHierarchy && !Scene.loading) Scene.Activate(this);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		/// <summary>
		/// Only whole names match; Unity also takes a path such as Parent/Child.
		/// </summary>
		public static GameObject Find(string name) => Scene.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Scene.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	/// <summary>
	/// A child moves and turns with its parent; scale is left out of the positions.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform up;
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get => up; set => SetParent(value); }

		public Vector3 position {
			get => up is null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
		}

		public Quaternion rotation {
			get => up is null ? localRotation : up.rotation * localRotation;
			set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		internal Vector3 lossyScale => up is null ? localScale : Vector3.Scale(up.lossyScale, localScale);

		/// <summary>
		/// Keeps the world position and rotation, as Unity's default.
		/// </summary>
		public void SetParent(Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			Attach(p);
			position = pos;
			rotation = rot;
		}

		internal void Attach(Transform p) {
			up?.children.Remove(this);
			up = p;
			p?.children.Add(this);
		}

		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void Rotate(Vector3 angles) => Rotate(angles.x, angles.y, angles.z);

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 v) => position += rotation * v;

		internal bool IsUnder(Transform t) => ReferenceEquals(this, t) || (!(up is null) && up.IsUnder(t));
	}
}
