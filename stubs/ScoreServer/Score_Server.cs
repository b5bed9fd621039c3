// Stand-in for the game's online score server: `dotnet run --project stubs/ScoreServer -- PORT` listens on
// 127.0.0.1:PORT. The game reaches it as an HTTP proxy (http_proxy=http://127.0.0.1:PORT), whatever host
// its URLs name. For novice_data.php, pro_data.php and doubles_data.php it enters a posted score (opt=1)
// on the boards its flags name (u_AllTime, u_Weekly), and answers with the top 10 of that mode's boards:
// "@AllTime@>NAME~SCORE<...@Weekly@>NAME~SCORE<...", highest first, or "no results". Boards live in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class Score_Server {
	record Entry(string name, int score, DateTime time, bool all_time, bool weekly);

	readonly Dictionary<string, List<Entry>> boards = new Dictionary<string, List<Entry>> {
		["novice_data.php"] = new List<Entry>(), ["pro_data.php"] = new List<Entry>(), ["doubles_data.php"] = new List<Entry>()
	};
	readonly TcpListener listener;

	public int port => ((IPEndPoint)listener.LocalEndpoint).Port;

	/// <summary>Starts listening on 127.0.0.1 at that port (0: a free one).</summary>
	public Score_Server(int port) {
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop() { listener.Stop(); }

	public static void Main(string[] args) {
		var server = new Score_Server(int.Parse(args[0]));
		Console.WriteLine($"Score server stand-in on 127.0.0.1:{server.port}");
		Thread.Sleep(Timeout.Infinite);
	}

	async Task Serve() {
		while (true) {
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); } catch (Exception) { return; }
			using (client) {
				try { Answer(client.GetStream()); } catch (IOException) { }
			}
		}
	}

	void Answer(NetworkStream stream) {
		var reader = new StreamReader(stream, Encoding.ASCII);
		string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		string target = request.Length > 1 ? request[1] : "/";
		if (Uri.TryCreate(target, UriKind.Absolute, out Uri uri)) { target = uri.PathAndQuery; }
		string[] parts = target.Split('?', 2);
		string status = "200 OK", body;
		lock (boards) {
			if (boards.TryGetValue(parts[0].TrimStart('/'), out List<Entry> board)) {
				body = Board(board, Query(parts.Length > 1 ? parts[1] : string.Empty));
			} else {
				status = "404 Not Found";
				body = "not found";
			}
		}
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: text/plain\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n");
		stream.Write(head);
		stream.Write(bytes);
	}

	static Dictionary<string, string> Query(string query) {
		var values = new Dictionary<string, string>();
		foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = pair.Split('=', 2);
			values[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty;
		}
		return values;
	}

	static string Board(List<Entry> board, Dictionary<string, string> q) {
		if (q.GetValueOrDefault("opt") == "1" && int.TryParse(q.GetValueOrDefault("scr"), out int score)) {
			board.Add(new Entry(q.GetValueOrDefault("nme", string.Empty), score, DateTime.UtcNow, q.GetValueOrDefault("u_AllTime") == "1", q.GetValueOrDefault("u_Weekly") == "1"));
		}
		string all_time = Top(board.Where(e => e.all_time));
		string weekly = Top(board.Where(e => e.weekly && e.time > DateTime.UtcNow.AddDays(-7)));
		return all_time == string.Empty && weekly == string.Empty ? "no results" : "@AllTime@" + all_time + "@Weekly@" + weekly;
	}

	/// <summary>Each player's best, highest first, at most 10.</summary>
	static string Top(IEnumerable<Entry> entries) =>
		string.Concat(entries.GroupBy(e => e.name).Select(g => (name: g.Key, score: g.Max(e => e.score)))
			.OrderByDescending(b => b.score).Take(10).Select(b => $">{b.name}~{b.score}<"));
}
