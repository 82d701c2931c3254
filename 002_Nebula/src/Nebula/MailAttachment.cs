using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula
{
    /// <summary>
    /// An item attached to a mail message, keyed by id in the message's "attachments" table.
    /// It is a stack as InventoryObjectInfoFactory reads one: "info" (the item's inventory object
    /// table), "count".
    /// </summary>
    public class MailAttachment
    {
        public MailAttachment(string id, Hashtable info)
        {
            this.id = id;
            objectHash = info.GetValue<Hashtable>("info", null) ?? new Hashtable();
            count = info.GetValue<int>("count", 0);
        }

        public string id { get; private set; }
        public Hashtable objectHash { get; private set; }
        public int count { get; private set; }
    }
}
