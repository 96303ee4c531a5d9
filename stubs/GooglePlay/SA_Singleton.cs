// Stand-in for the Android plug-in's singleton base: finds the component in the level or makes one.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	public static T instance {
		get {
			T found = FindObjectOfType<T>();
			return found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
		}
	}
}
