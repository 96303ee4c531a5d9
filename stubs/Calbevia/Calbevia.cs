// Stand-in for the partner platform's SDK (a sign-in service with its own window). The host acts as
// the person in that window through Login() and Close().
using System;
using UnityEngine;

public enum GnLoadDataStatus { NotLoaded, Loading, Loaded }

public class Calbevia : MonoBehaviour {
	public delegate void OnCalbeviaClose();
	public delegate void OnUserNotFoundError();
	public delegate void OnCalbeviaNotifyCountUpdate(int count);
	public delegate void OnCalbeviaLogin(string accessToken);

	public OnCalbeviaClose OnCloseFunc;
	public OnUserNotFoundError OnUserNotFoundErrorFunc;
	public OnCalbeviaNotifyCountUpdate OnNotifyCountUpdateFunc;
	public OnCalbeviaLogin OnLoginFunc;

	public bool isOpen;
	public GnLoadDataStatus loadServerDataStatus = GnLoadDataStatus.NotLoaded;
	int count;
	// unread notices (setting CALBEVIA_NOTIFY_COUNT at sign-in); the game is told of each change
	public int notifyCount {
		get { return count; }
		set { count = value; OnNotifyCountUpdateFunc?.Invoke(value); }
	}
	public CalbeviaMainPanel pnlMain = new CalbeviaMainPanel();

	private static Calbevia _instance;

	public static Calbevia Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<Calbevia>();
			return _instance;
		}
	}

	void Awake() {
		if (_instance == null)
			_instance = this;
	}

	public void Init(Action onInitialized) {
		Engine.Post(() => onInitialized?.Invoke());
	}

	public void Open() {
		isOpen = true;
		Engine.Print("calbevia: open");
	}

	public void Close() {
		isOpen = false;
		OnCloseFunc?.Invoke();
	}

	// Signs in as setting CALBEVIA_USER (default "cb1001"), with CALBEVIA_NOTIFY_COUNT (default 0) unread notices.
	public void Login() {
		string user = Environment.GetEnvironmentVariable("CALBEVIA_USER") ?? "cb1001";
		loadServerDataStatus = GnLoadDataStatus.Loaded;
		notifyCount = int.Parse(Environment.GetEnvironmentVariable("CALBEVIA_NOTIFY_COUNT") ?? "0");
		OnLoginFunc?.Invoke("token-" + user);
	}
}

// The SDK's main window panel.
public class CalbeviaMainPanel {
	public void DisplayFreeGcoins() { Engine.Print("calbevia: free gcoins"); }
}
