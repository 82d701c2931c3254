// Stand-in for the game's web backend (news, first-run check, character list, premium credits): a small
// loopback HTTP server that the example and the tests start. It answers from the request and its own data
// files (Data/ in this folder, copied to WebBackendData/ beside the program), the character list from the
// source the host hands it, with no game rules, and records every request it gets. The game's fixed hosts
// are pointed at it through NEBULA_WEB_HOSTS (MapGameHosts).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

namespace WebBackend
{
    public sealed class WebBackendStandIn : IDisposable
    {
        /// <summary>The setting the engine stand-in's WWW reads: "host=base;host=base".</summary>
        public const string HostsVariable = "NEBULA_WEB_HOSTS";

        /// <summary>The fixed web hosts named in the game's code.</summary>
        public static readonly IReadOnlyList<string> GameHosts = new[] { "news.example", "www.server.example", "www.game-backend.example" };

        /// <summary>The key used for a game ref that has no entry of its own.</summary>
        public const string DefaultKey = "default";

        private readonly HttpListener listener = new HttpListener();
        private readonly List<WebRequestRecord> requests = new List<WebRequestRecord>();
        private readonly Dictionary<string, string> newsByLanguage = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Task loop;
        private volatile bool firstRun = true;
        private volatile bool stopped;

        private WebBackendStandIn(int port, string dataDirectory)
        {
            BaseAddress = "http://127.0.0.1:" + port;
            DataDirectory = dataDirectory;
            LoadData();
        }

        /// <summary>Starts the server on http://127.0.0.1:{port}/ (port 0: a free port).
        /// The data folder defaults to WebBackendData/ beside the program.</summary>
        public static WebBackendStandIn Start(int port = 0, string dataDirectory = null)
        {
            var backend = new WebBackendStandIn(port > 0 ? port : FreePort(), dataDirectory ?? FindDataDirectory());
            backend.listener.Prefixes.Add(backend.BaseAddress + "/");
            backend.listener.Start();
            backend.loop = Task.Run(backend.Serve);
            return backend;
        }

        /// <summary>Sets NEBULA_WEB_HOSTS so that the three game hosts go to this base address.</summary>
        public static void MapGameHosts(string baseAddress)
        {
            var entries = new List<string>();
            foreach (string host in GameHosts) entries.Add(host + "=" + baseAddress.TrimEnd('/'));
            Environment.SetEnvironmentVariable(HostsVariable, string.Join(";", entries));
        }

        /// <summary>"http://127.0.0.1:{port}", without a trailing slash.</summary>
        public string BaseAddress { get; }

        public string DataDirectory { get; }

        /// <summary>What /checkFirstRun.php answers: "true" (the default) or "false".</summary>
        public bool FirstRun
        {
            get => firstRun;
            set => firstRun = value;
        }

        /// <summary>The account's characters for a game ref, which /get_characters.php answers as JSON; the host sets it (unset: no such page).</summary>
        public Func<string, object> Characters { get; set; }

        /// <summary>The text /get_credits.php answers for each game ref ("default" for the others); from Data/credits.json.</summary>
        public ConcurrentDictionary<string, string> Credits { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>The requests received so far, oldest first.</summary>
        public IReadOnlyList<WebRequestRecord> Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        public void ClearRequests()
        {
            lock (requests) requests.Clear();
        }

        public void Stop()
        {
            if (stopped) return;
            stopped = true;
            try { listener.Stop(); } catch (ObjectDisposedException) { }
            listener.Close();
            try { loop?.Wait(TimeSpan.FromSeconds(2)); } catch (AggregateException) { }
        }

        public void Dispose() => Stop();

        // ---- data ----

        private static string FindDataDirectory()
        {
            foreach (string dir in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(typeof(WebBackendStandIn).Assembly.Location) })
            {
                if (string.IsNullOrEmpty(dir)) continue;
                string candidate = Path.Combine(dir, "WebBackendData");
                if (Directory.Exists(candidate)) return candidate;
            }
            throw new DirectoryNotFoundException("WebBackendData/ not found beside the program");
        }

        private void LoadData()
        {
            using (var news = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataDirectory, "news.json"))))
            {
                foreach (var language in news.RootElement.EnumerateObject())
                    newsByLanguage[language.Name] = "{\"posts\":" + language.Value.GetRawText() + "}";
            }
            LoadTexts("credits.json", Credits);
        }

        /// <summary>Each property of the file is a game ref; a string value is answered as it is, any other value as its JSON text.</summary>
        private void LoadTexts(string file, ConcurrentDictionary<string, string> into)
        {
            using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataDirectory, file))))
            {
                foreach (var entry in doc.RootElement.EnumerateObject())
                    into[entry.Name] = entry.Value.ValueKind == JsonValueKind.String ? entry.Value.GetString() : entry.Value.GetRawText();
            }
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // ---- serving ----

        private async Task Serve()
        {
            while (!stopped)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (stopped)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    try { Answer(context.Response, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            Dictionary<string, string> form = ReadFields(request);
            lock (requests) requests.Add(new WebRequestRecord(request.HttpMethod, path, form));

            switch (path)
            {
                case "/get_news.php":
                    form.TryGetValue("lang", out string lang);
                    if (lang == null || !newsByLanguage.TryGetValue(lang, out string news)) newsByLanguage.TryGetValue("en", out news);
                    AnswerText(context.Response, news ?? "{\"posts\":[]}", "application/json");
                    return;
                case "/checkFirstRun.php":
                    AnswerText(context.Response, FirstRun ? "true" : "false", "text/plain");
                    return;
                case "/get_characters.php" when Characters != null:
                    form.TryGetValue("game_ref", out string gameRef);
                    AnswerText(context.Response, JsonSerializer.Serialize(Characters(gameRef)), "application/json");
                    return;
                case "/get_credits.php":
                    AnswerText(context.Response, ForGameRef(Credits, form), "text/plain");
                    return;
            }
            ServeFile(context.Response, path);
        }

        private static string ForGameRef(ConcurrentDictionary<string, string> texts, Dictionary<string, string> form)
        {
            form.TryGetValue("game_ref", out string gameRef);
            if (gameRef != null && texts.TryGetValue(gameRef, out string text)) return text;
            return texts.TryGetValue(DefaultKey, out text) ? text : "error";
        }

        /// <summary>Any other path is a file under the data folder's www/ (post images); else 404.</summary>
        private void ServeFile(HttpListenerResponse response, string path)
        {
            string root = Path.GetFullPath(Path.Combine(DataDirectory, "www"));
            string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path).TrimStart('/')));
            if (!file.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(file))
            {
                Answer(response, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Not Found"));
                return;
            }
            string type = Path.GetExtension(file).ToLowerInvariant() switch
            {
                ".png" => "image/png",
                ".jpg" or ".jpeg" => "image/jpeg",
                ".json" => "application/json",
                ".txt" => "text/plain; charset=utf-8",
                ".html" => "text/html; charset=utf-8",
                _ => "application/octet-stream",
            };
            Answer(response, 200, type, File.ReadAllBytes(file));
        }

        private static Dictionary<string, string> ReadFields(HttpListenerRequest request)
        {
            var fields = new Dictionary<string, string>();
            foreach (string key in request.QueryString.AllKeys)
                if (key != null) fields[key] = request.QueryString[key];
            if (request.HasEntityBody && (request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var parsed = HttpUtility.ParseQueryString(body);
                foreach (string key in parsed.AllKeys)
                    if (key != null) fields[key] = parsed[key];
            }
            return fields;
        }

        private static void AnswerText(HttpListenerResponse response, string text, string type)
        {
            Answer(response, 200, type + "; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        private static void Answer(HttpListenerResponse response, int status, string type, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
