// Engine stand-in: WWW and WWWForm do real HTTP with .NET's HttpClient. The request starts in the background
// when the WWW is made; isDone turns true when the answer (or the failure) has arrived, so `yield return www`
// waits for it. The game's fixed web hosts are never edited in the code: the environment variable
// NEBULA_WEB_HOSTS ("host=base;host=base", e.g. "news.example=http://127.0.0.1:5081") sends a request to a
// mapped host to that base address with the same path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>The setting that points the code's fixed web hosts at other base addresses.</summary>
        private const string HostsVariable = "NEBULA_WEB_HOSTS";

        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private volatile bool done;
        // Written by the request task before `done` is set; read only after `done` is seen.
        private string failure;
        private byte[] body = new byte[0];

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            List<KeyValuePair<string, string>> fields = form?.Fields();
            Task.Run(() => Fetch(url, fields, cancel.Token));
        }

        public bool isDone => done;
        public override bool keepWaiting => !done;

        /// <summary>Null on success; else the status line ("404 Not Found") or the failure's message.</summary>
        public string error => done ? failure : null;

        public byte[] bytes => done ? body : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        /// <summary>Nothing is decoded or drawn; the texture stays as it is.</summary>
        public void LoadImageIntoTexture(Texture2D texture) { }

        public void Dispose()
        {
            if (!done) cancel.Cancel();
        }

        private async Task Fetch(string url, List<KeyValuePair<string, string>> fields, CancellationToken token)
        {
            try
            {
                Uri target = MapHost(new Uri(url, UriKind.Absolute));
                HttpResponseMessage response;
                if (fields == null)
                {
                    response = await client.GetAsync(target, token).ConfigureAwait(false);
                }
                else
                {
                    response = await client.PostAsync(target, new FormUrlEncodedContent(fields), token).ConfigureAwait(false);
                }
                using (response)
                {
                    body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        failure = ((int)response.StatusCode) + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                body = new byte[0];
                failure = token.IsCancellationRequested ? "Request aborted" : e.Message;
            }
            done = true;
        }

        /// <summary>A host named in NEBULA_WEB_HOSTS goes to its base address, keeping path and query.</summary>
        internal static Uri MapHost(Uri uri)
        {
            string setting = Environment.GetEnvironmentVariable(HostsVariable);
            if (string.IsNullOrWhiteSpace(setting)) return uri;
            foreach (string entry in setting.Split(';'))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0) continue;
                string host = entry.Substring(0, eq).Trim();
                if (!string.Equals(host, uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
                string baseAddress = entry.Substring(eq + 1).Trim().TrimEnd('/');
                return new Uri(baseAddress + uri.PathAndQuery, UriKind.Absolute);
            }
            return uri;
        }
    }

    public sealed class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));

        internal List<KeyValuePair<string, string>> Fields() => new List<KeyValuePair<string, string>>(fields);
    }
}
