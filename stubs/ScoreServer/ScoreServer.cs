// Stand-in for the game's score server, on loopback. The game's URLs stay as they are: the http_proxy
// setting sends its requests here. addscore.php keeps the best score of each level from posts whose hash
// checks out; score.php answers "level,best" a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class ScoreServer
{
	readonly TcpListener listener;
	readonly string secret;
	readonly Dictionary<string, int> best = new Dictionary<string, int>();
	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public ScoreServer(int port, string secret = "YOUR_SCORE_SECRET")
	{
		this.secret = secret;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Stop(); }

	public static void Main(string[] args)
	{
		var server = new ScoreServer(args.Length > 0 ? int.Parse(args[0]) : 8099);
		Console.WriteLine("score server on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				var reader = new StreamReader(stream, Encoding.ASCII);
				string request = reader.ReadLine() ?? "";
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				string[] parts = request.Split(' ');
				int status;
				string body = parts.Length > 1 ? Answer(new Uri(new Uri("http://localhost/"), parts[1]), out status) : Fail(out status);
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") +
					"\r\nContent-Type: text/plain\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(bytes, 0, bytes.Length);
			}
		}
	}

	static string Fail(out int status) { status = 400; return "bad request"; }

	string Answer(Uri uri, out int status)
	{
		status = 200;
		var query = uri.Query.TrimStart('?').Split('&').Where(p => p.Contains('='))
			.ToDictionary(p => p.Substring(0, p.IndexOf('=')), p => Uri.UnescapeDataString(p.Substring(p.IndexOf('=') + 1).Replace('+', ' ')));
		lock (best)
		{
			if (uri.AbsolutePath.EndsWith("/score.php"))
				return string.Join("\n", best.Select(kv => kv.Key + "," + kv.Value));
			if (!uri.AbsolutePath.EndsWith("/addscore.php")) { status = 404; return "not found"; }
			string user, score, level, hash;
			int value;
			if (!query.TryGetValue("user", out user) || !query.TryGetValue("score", out score) || !query.TryGetValue("level", out level)
				|| !query.TryGetValue("hash", out hash) || !int.TryParse(score, out value))
				return Fail(out status);
			string expected = Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(user + score + level + secret))).ToLowerInvariant();
			if (hash != expected) { status = 403; return "bad hash"; }
			int old;
			if (!best.TryGetValue(level, out old) || value > old) best[level] = value;
			return "ok";
		}
	}
}
