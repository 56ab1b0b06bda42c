// Stand-in for the game's high-score web server (its PHP pages), not the real one: a small HTTP
// server on a loopback port that keeps its tables in memory. It answers requests whose target is a
// full URL, as a proxy gets them (http_proxy=http://127.0.0.1:PORT), by path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class ScoreServer : IDisposable
{
    private readonly TcpListener listener;
    private readonly TextWriter log;
    private readonly List<(string name, int score)> table = new List<(string, int)>();
    private readonly string[] rowNames = { "", "", "" };
    private readonly int[] rowPoints = new int[3];

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    /// <summary>Listens on 127.0.0.1 at the port (0: a free one), logging each request line.</summary>
    public ScoreServer(int port, TextWriter log)
    {
        this.log = log;
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        using var server = new ScoreServer(int.Parse(args[0]), Console.Out);
        Console.WriteLine("score server on 127.0.0.1:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Dispose() => listener.Stop();

    private void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (SocketException) { return; }
            catch (ObjectDisposedException) { return; }
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var request = reader.ReadLine()?.Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                if (request == null || request.Length < 2) continue;
                string reply;
                lock (table) { reply = Handle(request[1]); }
                var body = Encoding.UTF8.GetBytes(reply ?? "not found");
                var head = Encoding.ASCII.GetBytes((reply == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
                    "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head);
                stream.Write(body);
            }
        }
    }

    /// <summary>The reply to a request target (a full URL or a path with its query); null for an unknown page.</summary>
    public string Handle(string target)
    {
        log.WriteLine("GET " + target);
        var uri = new Uri(new Uri("http://localhost/"), target);
        var query = new Dictionary<string, string>();
        foreach (var pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2)))
            query[pair[0]] = WebUtility.UrlDecode(pair.Length > 1 ? pair[1] : "");
        string Arg(string key) => query.TryGetValue(key, out var v) ? v : "";
        switch (uri.AbsolutePath)
        {
            case "/display_score.php":
                return TopThree();
            case "/display_max_score.php":
                int score = int.TryParse(Arg("score"), out var s) ? s : 0;
                return table.Count < 3 || score > table.Min(r => r.score) ? "is highscore" : "no highscore";
            case "/add_score.php":
                table.Add((Arg("name"), int.TryParse(Arg("score"), out var added) ? added : 0));
                var best = table.OrderByDescending(r => r.score).Take(3).ToList();
                table.Clear();
                table.AddRange(best);
                return TopThree() + "\nNew record created successfully";
            case "/leerHighscore.php":
                return string.Join("\n", Enumerable.Range(1, 3).Select(k => $"n_a_m_e_{k}={rowNames[k - 1]}, p_o_i_n_t_s_{k}={rowPoints[k - 1]}."));
            case "/guardarHighscore.php":
                for (int k = 1; k <= 3; k++)
                {
                    rowNames[k - 1] = Arg("n_a_m_e_" + k);
                    rowPoints[k - 1] = int.TryParse(Arg("p_o_i_n_t_s_" + k), out var p) ? p : 0;
                }
                return "";
            default:
                return null;
        }
    }

    private string TopThree() => string.Join("\n", table.Select(r => r.name + "|" + r.score + "."));
}
