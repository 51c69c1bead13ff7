// Stand-in for the game's score server: login.php, addsession.php, get_session_id.php,
// add_session_results.php and get_sumero.php over plain HTTP on 127.0.0.1, users and sessions in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

public class ScoreServer : IDisposable
{
	// The keys the callers hash with, as their code has them: Begin, Startsession and GUIscoreOnline
	// (001) use the first, GUIScoreOnline (002) the second.
	private static readonly string[] secretKeys = { "YOUR_SECRET_KEY", "SECRET_KEY_PLACEHOLDER" };

	private class Session
	{
		public int id;
		public DateTime received;
		public Dictionary<string, string> fields = new Dictionary<string, string>();
	}

	private readonly HttpListener listener = new HttpListener();
	private readonly Dictionary<string, int> users = new Dictionary<string, int>();
	private readonly List<Session> sessions = new List<Session>();
	private Thread thread;

	public int Port { get; private set; }

	public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

	// Port 0 takes a free loopback port (read it back from Port or Url).
	public ScoreServer(int port)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Port = port;
		listener.Prefixes.Add(Url);
	}

	public void Start()
	{
		listener.Start();
		thread = new Thread(Serve);
		thread.IsBackground = true;
		thread.Start();
	}

	public void Stop()
	{
		listener.Close();
		if (thread != null) thread.Join();
		thread = null;
	}

	public void Dispose()
	{
		Stop();
	}

	// The fields stored for a session id (null when there is none); read it once its request is answered.
	public Dictionary<string, string> Stored(int id)
	{
		return id >= 1 && id <= sessions.Count ? new Dictionary<string, string>(sessions[id - 1].fields) : null;
	}

	// One request at a time, so the store needs no lock.
	private void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			Handle(context);
		}
	}

	private void Handle(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		NameValueCollection args = HttpUtility.ParseQueryString(request.Url.Query);
		if (request.HasEntityBody)
		{
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				args.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
		}
		string page = request.Url.AbsolutePath.Substring(request.Url.AbsolutePath.LastIndexOf('/') + 1);
		int status = 200;
		string answer;
		switch (page)
		{
			case "login.php": answer = Signed(args["name"] + args["password"], args) ? Login(args) : null; break;
			case "addsession.php": answer = Signed(args["user_id"], args) ? AddSession(args) : null; break;
			case "get_session_id.php": answer = GetSessionId(args); break;
			case "add_session_results.php": answer = Signed(args["id"], args) ? AddSessionResults(args) : null; break;
			case "get_sumero.php": answer = Signed(args["user_id"], args) ? GetSumero(args) : null; break;
			default: status = 404; answer = "no such page"; break;
		}
		if (answer == null)
		{
			status = 403;
			answer = "bad hash";
		}
		byte[] bytes = Encoding.UTF8.GetBytes(answer);
		try
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
		catch (HttpListenerException) { }
	}

	// The hash is the lowercase hex MD5 of the signed text followed by the secret key.
	private static bool Signed(string text, NameValueCollection args)
	{
		foreach (string key in secretKeys)
		{
			string md5 = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text + key)));
			if (md5 == args["hash"]) return true;
		}
		return false;
	}

	// An id per name: the same name gets the same id.
	private string Login(NameValueCollection args)
	{
		string name = args["name"] ?? string.Empty;
		int id;
		if (!users.TryGetValue(name, out id))
		{
			id = users.Count + 1;
			users[name] = id;
		}
		return id.ToString();
	}

	// Stores every field sent (start fields, and the result fields when they come along); answers the new id.
	private string AddSession(NameValueCollection args)
	{
		Session session = new Session();
		session.id = sessions.Count + 1;
		session.received = DateTime.Now;
		Store(session, args);
		sessions.Add(session);
		return session.id.ToString();
	}

	// The id of the latest session of that user with that start time; empty when there is none yet.
	private string GetSessionId(NameValueCollection args)
	{
		for (int i = sessions.Count - 1; i >= 0; i--)
		{
			Session session = sessions[i];
			if (Field(session, "user_id") == args["user_id"] && Field(session, "session_start_local") == args["session_start_local"])
				return session.id.ToString();
		}
		return string.Empty;
	}

	private string AddSessionResults(NameValueCollection args)
	{
		int id;
		int.TryParse(args["id"], out id);
		if (id < 1 || id > sessions.Count) return "no such session";
		Session session = sessions[id - 1];
		session.received = DateTime.Now;
		Store(session, args);
		return session.id.ToString();
	}

	private static void Store(Session session, NameValueCollection args)
	{
		foreach (string name in args.AllKeys)
			if (name != null && name != "hash" && name != "id") session.fields[name] = args[name];
	}

	private static string Field(Session session, string name)
	{
		string value;
		return session.fields.TryGetValue(name, out value) ? value : null;
	}

	// Lines "pos:name:score", best first: each player's best scored session of the asked level and
	// difficulty within the time window (1 today, 2 last 7 days, 3 last month, other: all time).
	// page is the offset of the first line the caller shows; it reads its 10 lines by position in
	// the answer, so the answer runs from the top down to page + 10 lines.
	private string GetSumero(NameValueCollection args)
	{
		Dictionary<string, Session> best = new Dictionary<string, Session>();
		foreach (Session session in sessions)
		{
			if (Field(session, "level_id") != args["level"] || Field(session, "difficulty_id") != args["difficulty"]) continue;
			if (Field(session, "score") == null || !InWindow(session, args["timewindow"])) continue;
			string user = Field(session, "user_id") ?? string.Empty;
			Session other;
			if (!best.TryGetValue(user, out other) || Score(session) > Score(other)) best[user] = session;
		}
		List<Session> rows = best.Values.OrderByDescending(Score).ThenBy(s => s.id).ToList();
		int offset;
		int.TryParse(args["page"], out offset);
		StringBuilder answer = new StringBuilder();
		for (int i = 0; i < rows.Count && i < offset + 10; i++)
		{
			if (i > 0) answer.Append('\n');
			answer.Append(i + 1).Append(':').Append(NameOf(Field(rows[i], "user_id"))).Append(':').Append(Field(rows[i], "score"));
		}
		return answer.ToString();
	}

	private static double Score(Session session)
	{
		double score;
		double.TryParse(Field(session, "score"), NumberStyles.Float, CultureInfo.InvariantCulture, out score);
		return score;
	}

	// The run's end time as the game sent it (its local time text), else when the server got it.
	private static bool InWindow(Session session, string timewindow)
	{
		DateTime time;
		string text = Field(session, "session_end_local") ?? Field(session, "session_start_local");
		if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out time)
			&& !DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
			time = session.received;
		DateTime now = DateTime.Now;
		switch (timewindow)
		{
			case "1": return time.Date == now.Date;
			case "2": return time > now.AddDays(-7);
			case "3": return time > now.AddMonths(-1);
			default: return true;
		}
	}

	private string NameOf(string userId)
	{
		foreach (KeyValuePair<string, int> user in users)
			if (user.Value.ToString() == userId) return user.Key;
		return string.Empty;
	}
}

internal static class Program
{
	// dotnet run --project stubs/ScoreServer -- PORT ; runs until stdin closes or Ctrl-C.
	private static void Main(string[] args)
	{
		using (ScoreServer server = new ScoreServer(args.Length > 0 ? int.Parse(args[0]) : 0))
		{
			server.Start();
			Console.WriteLine("listening on " + server.Url);
			ManualResetEventSlim done = new ManualResetEventSlim();
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
			Thread input = new Thread(() => { Console.In.ReadToEnd(); done.Set(); });
			input.IsBackground = true;
			input.Start();
			done.Wait();
		}
	}
}
