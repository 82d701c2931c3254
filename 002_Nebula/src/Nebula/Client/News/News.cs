using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace Nebula.Client.News
{
    /// <summary>
    /// Launcher news, keyed by post id. Filled from the news server's JSON:
    /// {"posts":[{"id":"1","date":"2016-03-02 10:00:00","message":"..","imageURL":"..","postURL":".."}]}
    /// </summary>
    public class News
    {
        public News()
        {
            entries = new Dictionary<string, PostEntry>();
        }

        public Dictionary<string, PostEntry> entries { get; private set; }

        /// <summary>
        /// Replaces the entries with the posts of the JSON text. A post seen twice keeps its last
        /// version; text that is not such JSON leaves the entries empty and is logged.
        /// </summary>
        public void FromJson(string text)
        {
            entries.Clear();
            try
            {
                using (JsonDocument document = JsonDocument.Parse(text))
                {
                    JsonElement posts;
                    if (document.RootElement.ValueKind != JsonValueKind.Object ||
                        !document.RootElement.TryGetProperty("posts", out posts) ||
                        posts.ValueKind != JsonValueKind.Array)
                    {
                        Debug.LogError("news: no posts array in the reply");
                        return;
                    }
                    foreach (JsonElement post in posts.EnumerateArray())
                    {
                        if (post.ValueKind != JsonValueKind.Object)
                        {
                            continue;
                        }
                        string id = ReadString(post, "id");
                        if (string.IsNullOrEmpty(id))
                        {
                            continue;
                        }
                        entries[id] = new PostEntry(id, ReadDate(post), ReadString(post, "message"), ReadString(post, "imageURL"), ReadString(post, "postURL"));
                    }
                }
            }
            catch (JsonException e)
            {
                entries.Clear();
                Debug.LogError("news: bad JSON: " + e.Message);
            }
        }

        // A number is read as its text, so ids may be written either way.
        private static string ReadString(JsonElement post, string name)
        {
            JsonElement value;
            if (!post.TryGetProperty(name, out value))
            {
                return string.Empty;
            }
            switch (value.ValueKind)
            {
                case JsonValueKind.String:
                    return value.GetString();
                case JsonValueKind.Number:
                    return value.GetRawText();
                default:
                    return string.Empty;
            }
        }

        // "yyyy-MM-dd HH:mm:ss" (or any invariant date text); an unreadable date sorts last.
        private static DateTime ReadDate(JsonElement post)
        {
            DateTime time;
            if (DateTime.TryParse(ReadString(post, "date"), CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                return time;
            }
            return DateTime.MinValue;
        }
    }
}
