// Stand-in for the Google Play Games sign-in: connect() is connected on the next frame.
using System;
using UnityEngine;

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static Action<GPConnectionState> ActionConnectionStateChanged;

	public void connect() {
		state = GPConnectionState.STATE_CONNECTING;
		Engine.Post(() => {
			state = GPConnectionState.STATE_CONNECTED;
			ActionConnectionStateChanged?.Invoke(state);
		});
	}
}
