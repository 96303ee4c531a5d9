// Stand-in for the game engine's assets and media components (textures, sprites, audio, Resources, renderers, Animator).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public class Texture : Object { }

	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture2D : Texture {
		public int width, height;
		internal Texture2D() { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		/// <summary>
		/// Empty here; Unity's ReadPixels copies screen pixels into the texture and Apply uploads
		/// them.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		// Text assets come from Resources/<path>.txt next to the program; the art is missing, so other assets are blank placeholders.
		public static T Load<T>(string path) where T : Object {
			if (typeof(T) == typeof(TextAsset)) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				if (!File.Exists(file)) return null;
				return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
			}
			T asset = (T)Activator.CreateInstance(typeof(T), true);
			asset.name = path;
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public class Renderer : Component {
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, with or without a clip; Unity's turns false when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	// States are configured by the host (AddState, defaultState) as the animation files would; time is unscaled.
	public class Animator : Behaviour {
		class State { public float length; public string[] endMessages; }

		public string defaultState;
		Dictionary<string, State> states = new Dictionary<string, State>();
		string current = "";
		float elapsed;

		public void AddState(string name, float length, params string[] endMessages) {
			states[name] = new State { length = length, endMessages = endMessages };
		}

		public void Play(string state) { if (!gameObject.activeInHierarchy) return; current = state; elapsed = 0; }

		/// <summary>
		/// layerIndex is ignored here, so every layer reads the one current state; Unity reports
		/// each layer separately.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = current }; }

		void OnEnable() { if (!string.IsNullOrEmpty(defaultState)) Play(defaultState); }
		void OnDisable() { current = ""; }

		internal void tick(float dt) {
			State s;
			if (!states.TryGetValue(current, out s)) return;
			elapsed += dt;
			if (elapsed < s.length) return;
			current = "";
			foreach (string m in s.endMessages) gameObject.SendMessage(m);
		}
	}
}
