// A plain stand-in for the game's rank server: it answers the form posts that TaltetixRank sends
// and keeps the scores in memory, per app, tag and level, until the process is killed.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Web;

static class Program
{
	// "app|tag|level" -> every score set, with its member, so a player's races each have a row and their
	// best is among them. A member is the client's v as sent,
	// "country$base64(data)$uid": the client decodes the middle part itself when it reads a board.
	static readonly Dictionary<string, List<KeyValuePair<string, double>>> Boards = new Dictionary<string, List<KeyValuePair<string, double>>>();
	// The same, for scores set this week only; the key also holds the week's start.
	static readonly Dictionary<string, List<KeyValuePair<string, double>>> WeekBoards = new Dictionary<string, List<KeyValuePair<string, double>>>();
	// app -> tags that scores were set under.
	static readonly Dictionary<string, SortedSet<string>> Tags = new Dictionary<string, SortedSet<string>>();
	// Plain JSON text: Base64's '+' and '/' stay as they are.
	static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	static void Main(string[] args)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(args[0]);
		listener.Start();
		Console.WriteLine("rank server listening on " + args[0]);
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			NameValueCollection form = HttpUtility.ParseQueryString(body);
			string answer = Answer(form, out string contentType);
			Console.WriteLine(context.Request.HttpMethod + " " + body + " -> " + answer);
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.ContentType = contentType + "; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	static string Answer(NameValueCollection form, out string contentType)
	{
		string app = form["id"];
		string key = app + "|" + form["tag"] + "|" + (form["l"] ?? "0");
		DateTime now = DateTime.UtcNow;
		DateTime weekStart = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
		string weekKey = key + "|" + weekStart.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		contentType = "application/json";
		switch (form["a"])
		{
			case "set":
				double score = double.Parse(form["s"], CultureInfo.InvariantCulture);
				Board(Boards, key).Add(new KeyValuePair<string, double>(form["v"], score));
				Board(WeekBoards, weekKey).Add(new KeyValuePair<string, double>(form["v"], score));
				if (!Tags.ContainsKey(app)) Tags[app] = new SortedSet<string>(StringComparer.Ordinal);
				Tags[app].Add(form["tag"]);
				contentType = "text/plain";
				return "ok";
			case "get":
				if (form["v"] != null)
				{
					contentType = "text/plain";
					// The rank of the member's best score.
					return Ranked(Board(Boards, key)).FindIndex(p => p.Key == form["v"]).ToString(CultureInfo.InvariantCulture);
				}
				return Range(Board(Boards, key), form);
			case "getw":
				int left = (int)(weekStart.AddDays(7) - now).TotalSeconds;
				return "{\"lt\":" + left.ToString(CultureInfo.InvariantCulture) + ",\"lst\":" + Range(Board(WeekBoards, weekKey), form) + "}";
			case "tag":
				Dictionary<string, string> title = new Dictionary<string, string>();
				if (Tags.ContainsKey(app) && Tags[app].Contains(form["tag"])) title["title_" + form["l"]] = form["tag"];
				return JsonSerializer.Serialize(title, Json);
			case "tags":
				Dictionary<string, string> titles = new Dictionary<string, string>();
				foreach (string tag in Tags.ContainsKey(app) ? Tags[app] : new SortedSet<string>()) titles[tag] = "title_" + form["l"];
				return JsonSerializer.Serialize(titles, Json);
			default:
				contentType = "text/plain";
				return "unknown action";
		}
	}

	static List<KeyValuePair<string, double>> Board(Dictionary<string, List<KeyValuePair<string, double>>> boards, string key)
	{
		if (!boards.ContainsKey(key)) boards[key] = new List<KeyValuePair<string, double>>();
		return boards[key];
	}


	// Best first; equal scores in member order, so a board always reads the same.
	static List<KeyValuePair<string, double>> Ranked(List<KeyValuePair<string, double>> board)
	{
		return board.OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal).ToList();
	}

	// Ranks s to e (0 = best; e = -1: to the end) as the flat list [member, score, ...],
	// each score a string, as the client's parseData documents.
	static string Range(List<KeyValuePair<string, double>> board, NameValueCollection form)
	{
		List<KeyValuePair<string, double>> ranked = Ranked(board);
		int start = int.Parse(form["s"], CultureInfo.InvariantCulture);
		int end = int.Parse(form["e"], CultureInfo.InvariantCulture);
		List<string> flat = new List<string>();
		for (int i = start; i < ranked.Count && (end == -1 || i <= end); i++)
		{
			flat.Add(ranked[i].Key);
			flat.Add(ranked[i].Value.ToString(CultureInfo.InvariantCulture));
		}
		return JsonSerializer.Serialize(flat, Json);
	}
}
