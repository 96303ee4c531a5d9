// Stands in for the game's server: form-encoded POSTs under /api/ on 127.0.0.1, JSON replies, all kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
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

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		Start(port);
		Console.WriteLine("game server on http://127.0.0.1:" + port + "/api/");
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Starts with empty data; requests are answered one at a time on a background thread.</summary>
	public static void Start(int port)
	{
		Reset();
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
			byte[] data = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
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

	static Dictionary<string, object> fail(string msg)
	{
		return new Dictionary<string, object> { { "Error", 1 }, { "Msg", msg } };
	}
}
