// Stand-in for the Android plug-in's Google Analytics: keeps the last screen sent.
public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics> {
	public string lastView;

	public void SendView(string screen) { lastView = screen; }
}
