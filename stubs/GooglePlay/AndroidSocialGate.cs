// Stand-in for the Android plug-in's share sheet: prints what was shared.
using UnityEngine;

public static class AndroidSocialGate {
	public static void StartShareIntent(string caption, string message, Texture2D image, string packageNamePattern) {
		Engine.Print("share: " + caption + " | " + message);
	}
}
