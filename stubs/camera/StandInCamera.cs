// Stand-in for a camera's HTTP interface, for the tests and the example: it is not a camera and not
// part of the module. `get?NAME` (or `getN?NAME` for sensor N) answers `NAME=value` from its settings,
// `set?NAME=V` and `setN?NAME=V` store a value that a later get returns, and `stream.sdp` answers an
// SDP built from the settings. Given a user and password, it demands Basic authorization.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public sealed class StandInCamera : IDisposable
{
    public static readonly string[] DefaultSettings =
    {
        "model=8180", "fwversion=65175", "rotate=0", "imgwidth=1600", "imgheight=1200",
        "netopt=64", "streamip=127.0.0.1", "rtpport=5004"
    };

    private readonly HttpListener listener = new HttpListener();
    private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
    private readonly string authorization;
    private readonly TextWriter log;

    // Each setting reads NAME=VALUE; later ones replace earlier ones.
    public StandInCamera(int port, IEnumerable<string> settings, string user = null, string password = null, TextWriter log = null)
    {
        foreach (string setting in settings)
        {
            int equals = setting.IndexOf('=');
            this.settings[setting.Substring(0, equals)] = setting.Substring(equals + 1);
        }
        if (user != null)
        {
            authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
        }
        this.log = log;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string command = context.Request.Url.AbsolutePath.TrimStart('/');
            string query = Uri.UnescapeDataString(context.Request.Url.Query.TrimStart('?'));
            log?.WriteLine(command + (query.Length > 0 ? "?" + query : ""));
            if (authorization != null && context.Request.Headers["Authorization"] != authorization)
            {
                context.Response.StatusCode = 401;
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"camera\"");
                Answer(context, "Unauthorized");
                continue;
            }
            Answer(context, Handle(command, query));
        }
    }

    private string Handle(string command, string query)
    {
        lock (settings)
        {
            if (command == "stream.sdp")
            {
                return "v=0\r\no=- 0 0 IN IP4 " + Setting("streamip") + "\r\ns=" + Setting("model") + "\r\nc=IN IP4 " + Setting("streamip")
                    + "\r\nt=0 0\r\nm=video " + Setting("rtpport") + " RTP/AVP 96\r\na=rtpmap:96 H264/90000\r\n";
            }
            if (command.StartsWith("get"))
            {
                string key = Key(command.Substring(3), query);
                return settings.ContainsKey(key) ? query + "=" + settings[key] : "Unknown parameter: " + query;
            }
            if (command.StartsWith("set") && query.Contains("="))
            {
                int equals = query.IndexOf('=');
                settings[Key(command.Substring(3), query.Substring(0, equals))] = query.Substring(equals + 1);
                return "OK";
            }
            return "Unknown command: " + command;
        }
    }

    private string Setting(string name)
    {
        return settings.ContainsKey(name) ? settings[name] : "";
    }

    // A sensor's own value is kept apart from the whole camera's.
    private static string Key(string sensor, string name)
    {
        return sensor.Length == 0 ? name : sensor + ":" + name;
    }

    private static void Answer(HttpListenerContext context, string text)
    {
        byte[] body = Encoding.UTF8.GetBytes(text);
        context.Response.ContentType = "text/plain";
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    // camera.exe PORT [NAME=VALUE ...] [--user=USER --password=PASSWORD]
    public static void Main(string[] args)
    {
        List<string> settings = new List<string>(DefaultSettings);
        string user = null;
        string password = null;
        for (int i = 1; i < args.Length; i++)
        {
            if (args[i].StartsWith("--user="))
            {
                user = args[i].Substring(7);
            }
            else if (args[i].StartsWith("--password="))
            {
                password = args[i].Substring(11);
            }
            else
            {
                settings.Add(args[i]);
            }
        }
        using (new StandInCamera(int.Parse(args[0]), settings, user, password, Console.Out))
        {
            Console.WriteLine("Stand-in camera on 127.0.0.1:" + args[0] + "; Ctrl+C ends it.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
