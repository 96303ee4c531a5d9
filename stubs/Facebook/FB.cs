// Stand-in for the Facebook SDK's FB class: sign-in and friend list from settings (FB_USER_ID,
// FB_FRIENDS "id:name,id:name"); every callback comes on the next frame. As the SDK keeps its token,
// a sign-in is kept (facebook.txt under Application.persistentDataPath) and restored by the next Init.
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;

public static class FB {
	public static bool IsInitialized;
	public static bool IsLoggedIn;
	public static string UserId;
	static string session { get { return Path.Combine(Application.persistentDataPath, "facebook.txt"); } }

	public static void Init(Action onInitComplete) {
		Engine.Post(() => {
			IsInitialized = true;
			if (File.Exists(session)) {
				IsLoggedIn = true;
				UserId = File.ReadAllText(session);
			}
			onInitComplete?.Invoke();
		});
	}

	// An unset FB_USER_ID means "1001"; an empty (or blank) one means the sign-in fails.
	public static void Login(Action<bool> callback) {
		string id = Environment.GetEnvironmentVariable("FB_USER_ID") ?? "1001";
		Engine.Post(() => {
			IsLoggedIn = id.Trim() != "";
			UserId = IsLoggedIn ? id.Trim() : null;
			if (IsLoggedIn)
				File.WriteAllText(session, UserId);
			callback?.Invoke(IsLoggedIn);
		});
	}

	public static void API(string query, Action<string> callback) {
		JSONClass result = new JSONClass();
		if (IsLoggedIn && query.StartsWith("/me/friends")) {
			JSONArray data = new JSONArray();
			string setting = Environment.GetEnvironmentVariable("FB_FRIENDS") ?? "";
			foreach (string entry in setting.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)) {
				string[] idName = entry.Split(':', 2);
				JSONClass friend = new JSONClass();
				friend["id"] = idName[0];
				friend["name"] = idName.Length > 1 ? idName[1] : "";
				friend["picture"] = "https://graph.facebook.example/" + idName[0] + "/picture";
				data.Add(friend);
			}
			result["data"] = data;
		} else {
			JSONClass error = new JSONClass();
			error["message"] = IsLoggedIn ? "unsupported query " + query : "not logged in";
			result["error"] = error;
		}
		string text = result.ToString();
		Engine.Post(() => callback?.Invoke(text));
	}

	public static void AppRequest(string message, List<string> to, Action<List<string>> callback) {
		Engine.Print("facebook: invite " + string.Join(",", to) + " | " + message);
		List<string> invited = new List<string>(to);
		Engine.Post(() => callback?.Invoke(invited));
	}
}
