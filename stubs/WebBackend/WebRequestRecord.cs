// Stand-in for the game's web backend: one request the stand-in received, kept for tests.
using System.Collections.Generic;

namespace WebBackend
{
    public sealed class WebRequestRecord
    {
        public WebRequestRecord(string method, string path, IReadOnlyDictionary<string, string> form)
        {
            Method = method;
            Path = path;
            Form = form;
        }

        /// <summary>"GET" or "POST".</summary>
        public string Method { get; }

        /// <summary>The path without the query, e.g. "/get_news.php".</summary>
        public string Path { get; }

        /// <summary>The form fields of a POST (application/x-www-form-urlencoded) and the query's fields.</summary>
        public IReadOnlyDictionary<string, string> Form { get; }

        public override string ToString() => Method + " " + Path;
    }
}
