// Stand-in for the game engine's UI and event types (UnityEngine.UI, UnityEngine.Events); EventSystems and SceneManagement are only imported.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class RawImage : Graphic {
		public Texture texture;
	}

	public class Selectable : MonoBehaviour {
		public bool interactable = true;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable {
		/// <summary>
		/// This is a plain field here, so setting it fires no event, unlike Unity's Toggle, whose
		/// isOn setter invokes onValueChanged.
		/// </summary>
		public bool isOn;
	}

	public class ScrollRect : MonoBehaviour {
		/// <summary>
		/// Only the value is stored; Unity's setter also scrolls the content to that position.
		/// </summary>
		public float verticalNormalizedPosition;
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		// What the inspector sets: a method (no arguments, public or not) on an object.
		public void AddPersistentListener(Object target, string methodName) {
			persistent.Add(new KeyValuePair<Object, string>(target, methodName));
		}

		public void Invoke() {
			foreach (var p in persistent.ToArray())
				if (p.Key) {
					if (Engine.method(p.Key.GetType(), p.Value) == null) Debug.LogError("UnityEvent: no method " + p.Value + " on " + p.Key.GetType().Name);
					else Engine.call(p.Key, p.Value);
				}
			foreach (UnityAction a in listeners.ToArray()) {
				try { a(); } catch (Exception ex) { Debug.LogException(ex); }
			}
		}

		internal UnityEvent cloneFor(Dictionary<object, object> map) {
			UnityEvent e = (UnityEvent)Activator.CreateInstance(GetType());
			foreach (var p in persistent) {
				object m;
				e.persistent.Add(new KeyValuePair<Object, string>((object)p.Key != null && map.TryGetValue(p.Key, out m) ? (Object)m : p.Key, p.Value));
			}
			return e;
		}
	}
}

namespace UnityEngine.EventSystems { }

namespace UnityEngine.SceneManagement { }
