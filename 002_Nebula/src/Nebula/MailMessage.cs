using System;
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula
{
    /// <summary>
    /// One mail message, keyed by id in the mail box table. Server table keys: "sender" (login),
    /// "title", "body", "time" (seconds since 1970, UTC), "attachments" (attachment id ->
    /// MailAttachment table). Title and body may be string-table keys that the views replace by
    /// their text.
    /// </summary>
    public class MailMessage
    {
        public MailMessage(string id, Hashtable info)
        {
            this.id = id;
            senderLogin = info.GetValue<string>("sender", string.Empty);
            title = info.GetValue<string>("title", string.Empty);
            body = info.GetValue<string>("body", string.Empty);
            time = DateTimeOffset.FromUnixTimeSeconds(info.GetValue<long>("time", 0L)).UtcDateTime;
            var attachmentTable = info.GetValue<Hashtable>("attachments", null);
            if (attachmentTable != null)
            {
                foreach (DictionaryEntry entry in attachmentTable)
                {
                    var attachmentInfo = entry.Value as Hashtable;
                    if (attachmentInfo != null)
                    {
                        attachments[entry.Key.ToString()] = new MailAttachment(entry.Key.ToString(), attachmentInfo);
                    }
                }
            }
        }

        public string id { get; private set; }
        public string senderLogin { get; private set; }
        public string title { get; private set; }
        public string body { get; private set; }
        public DateTime time { get; private set; }
        public Dictionary<string, MailAttachment> attachments { get; } = new Dictionary<string, MailAttachment>();

        public void ReplaceTitle(string newTitle)
        {
            title = newTitle;
        }

        public void ReplaceBody(string newBody)
        {
            body = newBody;
        }
    }
}
