// Stands in for the game's server: form-encoded POSTs under /api/ on 127.0.0.1, JSON replies, all kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public static class GameServer
{
	static HttpListener listener;
	// each player's inbox, by receiver_fbid
	static Dictionary<string, List<Dictionary<string, object>>> inboxes;
	static int lastMessageId;
	// the ranking: who joined this period (name, friends, best score); the period ends at rankingPeriodEnd (Unix seconds)
	public static long rankingPeriodEnd;
	static Dictionary<string, Ranked> ranked;
	class Ranked { public string name; public string[] friends; public int score; }
	const int RANKING_PERIOD = 7 * 86400;
	// each account's saved data (by access_token) with its revision, counted up by every save
	static Dictionary<string, KeyValuePair<int, string>> saves;
	// the operator's configuration: the latest version, announcements {title, message, image_url}, the exit banner
	public static string version;
	public static bool versionRequired;
	public static List<string[]> announcements;
	public static string exitBannerLink;
	static string bannerImageUrl;

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		Start(port);
		// settings after the port: version=1.60 versionRequired=true exitBannerLink=URL announcement=TITLE|MESSAGE
		foreach (string arg in args.Skip(1)) {
			string[] kv = arg.Split(new[] { '=' }, 2);
			if (kv[0] == "announcement")
				announcements.Add(kv[1].Split('|'));
			else
				typeof(GameServer).GetField(kv[0]).SetValue(null, Convert.ChangeType(kv[1], typeof(GameServer).GetField(kv[0]).FieldType));
		}
		Console.WriteLine("game server on http://127.0.0.1:" + port + "/api/");
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Starts with empty data; requests are answered one at a time on a background thread.</summary>
	public static void Start(int port)
	{
		Reset();
		bannerImageUrl = "http://127.0.0.1:" + port + "/banner.png";
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		HttpListener running = listener;
		new Thread(() => serve(running)) { IsBackground = true }.Start();
	}

	/// <summary>Forgets everything, as a new server would.</summary>
	public static void Reset()
	{
		inboxes = new Dictionary<string, List<Dictionary<string, object>>>();
		lastMessageId = 0;
		ranked = new Dictionary<string, Ranked>();
		rankingPeriodEnd = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + RANKING_PERIOD;
		saves = new Dictionary<string, KeyValuePair<int, string>>();
		version = "1.53";
		versionRequired = false;
		announcements = new List<string[]>();
		exitBannerLink = "";
	}

	public static void Stop()
	{
		listener.Close();
	}

	static void serve(HttpListener running)
	{
		while (true) {
			HttpListenerContext context;
			try {
				context = running.GetContext();
			} catch (Exception) {
				return;	// closed
			}
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			string path = context.Request.Url.AbsolutePath;
			object reply;
			try {
				reply = path.StartsWith("/api/") ? handle(path.Substring(5), HttpUtility.ParseQueryString(body)) : fail("not found");
			} catch (Exception e) {
				reply = fail(e.Message);
			}
			// the exit banner's image: some bytes stand for it
			byte[] data = path == "/banner.png" ? new byte[] { 137, 80, 78, 71 } : Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Close();
		}
	}

	static object handle(string request, NameValueCollection form)
	{
		switch (request) {
		case "inbox/send":
			Dictionary<string, object> message = new Dictionary<string, object> {
				{ "message_id", ++lastMessageId },
				{ "sender_fbid", form["sender_fbid"] },
				{ "message_type", int.Parse(form["message_type"]) },
				{ "data", int.Parse(form["data"]) }
			};
			inbox(form["receiver_fbid"]).Add(message);
			return new Dictionary<string, object> { { "message_id", lastMessageId } };
		case "inbox/delete":
			int id = int.Parse(form["message_id"]);
			if (inbox(form["receiver_fbid"]).RemoveAll(m => (int)m["message_id"] == id) == 0)
				return fail("no such message");
			return new Dictionary<string, object>();
		case "inbox/list":
			return new Dictionary<string, object> { { "messages", inbox(form["receiver_fbid"]) } };
		case "ranking/join":
		case "ranking/score":
			return ranking(request == "ranking/join", form);
		case "data/save":
			// a save based on an older revision than the server's is refused unless forced
			KeyValuePair<int, string> held;
			saves.TryGetValue(form["access_token"], out held);
			if (held.Key > int.Parse(form["revision"]) && form["force"] != "1")
				return new Dictionary<string, object> { { "Conflict", 1 }, { "revision", held.Key } };
			saves[form["access_token"]] = new KeyValuePair<int, string>(held.Key + 1, form["data"]);
			return new Dictionary<string, object> { { "revision", held.Key + 1 } };
		case "data/load":
			KeyValuePair<int, string> kept;
			if (!saves.TryGetValue(form["access_token"], out kept))
				return fail("no data");
			return new Dictionary<string, object> { { "revision", kept.Key }, { "data", kept.Value } };
		case "version":
			return new Dictionary<string, object> { { "version", version }, { "required", versionRequired } };
		case "announcements":
			return new Dictionary<string, object> { { "announcements", announcements.Select((a, i) => new Dictionary<string, object> {
				{ "id", i + 1 }, { "title", a[0] }, { "message", a[1] }, { "image_url", a.Length > 2 ? a[2] : "" } }).ToList() } };
		case "exit_banner":
			return new Dictionary<string, object> { { "link", exitBannerLink }, { "attachment", exitBannerLink == "" ? "" : bannerImageUrl } };
		}
		return fail("unknown request " + request);
	}

	static List<Dictionary<string, object>> inbox(string receiver)
	{
		if (receiver == null)
			throw new ArgumentException("receiver_fbid missing");
		if (!inboxes.ContainsKey(receiver))
			inboxes[receiver] = new List<Dictionary<string, object>>();
		return inboxes[receiver];
	}

	// Joining (portal_id, name, friend_ids "id,id") or a score (portal_id, score) answers the player and
	// the friends who joined, best first, and the seconds left; once the period has ended, a new one
	// starts and a score from a player not in it answers {"ended":1}.
	static object ranking(bool join, NameValueCollection form)
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (now >= rankingPeriodEnd) {
			ranked.Clear();
			rankingPeriodEnd = now + RANKING_PERIOD;
		}
		string id = form["portal_id"];
		if (join) {
			string[] friends = (form["friend_ids"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
			ranked[id] = new Ranked { name = form["name"], friends = friends, score = ranked.ContainsKey(id) ? ranked[id].score : 0 };
		} else if (!ranked.ContainsKey(id)) {
			return new Dictionary<string, object> { { "ended", 1 } };
		} else {
			ranked[id].score = Math.Max(ranked[id].score, int.Parse(form["score"]));
		}
		var list = new[] { id }.Concat(ranked[id].friends).Where(ranked.ContainsKey).Distinct().OrderByDescending(p => ranked[p].score)
			.Select(p => new Dictionary<string, object> { { "portal_id", p }, { "name", ranked[p].name }, { "score", ranked[p].score } });
		return new Dictionary<string, object> { { "ranking", list.ToList() }, { "time_left", rankingPeriodEnd - now } };
	}

	static Dictionary<string, object> fail(string msg)
	{
		return new Dictionary<string, object> { { "Error", 1 }, { "Msg", msg } };
	}
}
