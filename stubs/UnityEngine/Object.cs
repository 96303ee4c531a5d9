// Stand-in for the game engine's object model: Object, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string _name;
		internal bool dead;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool isNull(Object o) { return (object)o == null || o.dead; }
		public static bool operator ==(Object a, Object b) {
			if (ReferenceEquals(a, b)) return true;
			if ((object)b == null) return a.dead;
			if ((object)a == null) return b.dead;
			return false;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !isNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && dead); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) {
			if (!isNull(obj)) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go == null) return;
			Transform t = go.transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject go in Engine.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.comps)
						if (c is T) return (T)(object)c;
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object {
			Component oc = original as Component;
			GameObject src = oc != null ? oc.gameObject : (GameObject)(object)original;
			var map = new Dictionary<object, object>();
			GameObject copy = cloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (var kv in map) {
				if (kv.Key is Component c && !(c is Transform)) copyFields(c, (Component)kv.Value, map);
			}
			Engine.syncTree(copy);
			return (T)(oc != null ? map[oc] : copy);
		}

		static GameObject cloneTree(GameObject src, Transform parent, Dictionary<object, object> map) {
			GameObject go = new GameObject(src.name, parent);
			go.activeSelfField = src.activeSelfField;
			go.tag = src.tag;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				Component nc = go.addComponent(c.GetType(), false);
				if (c is Behaviour b) ((Behaviour)nc).enabledField = b.enabledField;
				map[c] = nc;
			}
			foreach (Transform ch in src.transform.children) cloneTree(ch.gameObject, go.transform, map);
			return go;
		}

		static void copyFields(Component from, Component to, Dictionary<object, object> map) {
			// Every instance field declared by the component's own classes is copied, private ones
			// included, whereas Unity's Instantiate copies only serialized fields. Plain objects
			// other than lists and arrays are also shared by reference here, where Unity gives the
			// clone its own copies of serializable ones.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, remap(f.GetValue(from), map));
		}

		static object remap(object v, Dictionary<object, object> map) {
			if (v == null || v is Delegate) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (v is Events.UnityEvent ev) return ev.cloneFor(map);
			if (v is Array a) {
				Array na = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsPrimitive)
					for (int i = 0; i < na.Length; i++) na.SetValue(remap(a.GetValue(i), map), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) nl.Add(remap(o, map));
				return nl;
			}
			return v;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, options); }
	}

	public class Behaviour : Component {
		internal bool enabledField = true, awoken, live, started;

		public bool enabled {
			get { return enabledField; }
			set { if (enabledField != value) { enabledField = value; sync(); } }
		}

		// Brings Awake/OnEnable/OnDisable in line with the object's state.
		internal void sync() {
			if (dead) return;
			bool act = gameObject.activeInHierarchy;
			if (act && !awoken) {
				if (Engine.building) return;
				awoken = true;
				Engine.call(this, "Awake");
				if (dead) return;
			}
			if (!act && this is MonoBehaviour mb) mb.StopAllCoroutines();
			bool on = gameObject.activeInHierarchy && enabledField && awoken;
			if (on && !live) { live = true; Engine.call(this, "OnEnable"); }
			else if (!on && live) { live = false; Engine.call(this, "OnDisable"); }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			Engine.coroutines.Add(c);
			c.advance();
			return c;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done, yieldedAtEnd;

		internal Coroutine(MonoBehaviour owner, IEnumerator e) { this.owner = owner; stack.Push(e); }

		// Runs the routine up to its next yield.
		internal void advance() {
			while (!done) {
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception ex) { Debug.LogException(ex); more = false; stack.Clear(); }
				if (done) return;
				if (!more) {
					if (stack.Count > 0) stack.Pop();
					if (stack.Count == 0) { done = true; owner.coroutines.Remove(this); }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator sub) { stack.Push(sub); continue; }
				wait = y;
				frame = Engine.frame;
				yieldedAtEnd = Engine.endPhase;
				if (y is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
		}

		internal bool ready(bool endOfFrame) {
			if (wait is WaitForEndOfFrame) return endOfFrame && (frame < Engine.frame || !yieldedAtEnd);
			if (endOfFrame || frame >= Engine.frame) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is AsyncOperation op) return op.isDone;
			if (wait is Coroutine c) return c.done;
			return true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress is fixed at 0.9 until isDone here, whereas Unity reports progress that grows
		/// during the operation.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0.9f; } }
	}
}
