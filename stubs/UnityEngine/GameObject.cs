// Stand-in for the game engine's GameObject and Transform (hierarchy, activity, component lookup).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool activeSelfField = true, keep;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }

		internal GameObject(string name, Transform parent) {
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			comps.Add(t);
			transform = t;
			t.parentField = parent;
			(parent != null ? parent.children : Engine.roots).Add(t);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy {
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeSelfField == value) return;
			activeSelfField = value;
			Engine.syncTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)addComponent(typeof(T), true); }
		public Component AddComponent(Type t) { return addComponent(t, true); }

		internal Component addComponent(Type t, bool sync) {
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			comps.Add(c);
			if (c is Behaviour b) {
				Engine.behaviours.Add(b);
				if (sync) b.sync();
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in comps) if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type t) {
			foreach (Component c in comps) if (t.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) {
			bool found = false;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour && Engine.method(c.GetType(), methodName) != null) {
					found = true;
					Engine.call(c, methodName);
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			string[] parts = name.Split('/');
			foreach (GameObject go in Engine.AllObjects()) {
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++) {
					Transform next = null;
					foreach (Transform ch in t.children)
						if (ch.name == parts[i] && ch.gameObject.activeSelfField) { next = ch; break; }
					t = next;
				}
				if (t != null) return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined just yields an empty array here, and null from
		/// FindGameObjectWithTag, unlike Unity, which throws for a tag missing from the project's
		/// tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.AllObjects())
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
	}

	public sealed class Transform : Component {
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get { return parentField; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position {
			// Parent rotation and scale are ignored here: world position is the parent's position
			// plus localPosition, whereas Unity applies the parent's full transform. For example,
			// a child at (1,0,0) under a parent at (2,0,0) scaled by 2 is at (3,0,0) here and at
			// (4,0,0) in Unity.
			get { return parentField == null ? localPosition : parentField.position + localPosition; }
			set { localPosition = parentField == null ? value : value - parentField.position; }
		}

		List<Transform> siblings { get { return parentField != null ? parentField.children : Engine.roots; } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == parentField) return;
			Vector3 world = position;
			siblings.Remove(this);
			parentField = p;
			siblings.Add(this);
			if (worldPositionStays) position = world;
			Engine.syncTree(gameObject);
		}

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform ch in t.children) if (ch.name == part) { next = ch; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(siblings.Count - 1); }
		public int GetSiblingIndex() { return siblings.IndexOf(this); }
		public void SetSiblingIndex(int index) {
			List<Transform> s = siblings;
			s.Remove(this);
			s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
		}
	}
}
