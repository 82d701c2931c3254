using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula
{
    /// <summary>
    /// An object a chat message links to (an item, a character...): its id, kind and name.
    /// </summary>
    public class ChatLinkedObject
    {
        public string id { get; private set; }
        public string type { get; private set; }
        public string name { get; private set; }

        /// <summary>A missing table leaves the link empty.</summary>
        public void ParseInfo(Hashtable info)
        {
            if (info == null)
            {
                return;
            }
            id = info.GetValue<string>("id", string.Empty);
            type = info.GetValue<string>("type", string.Empty);
            name = info.GetValue<string>("name", string.Empty);
        }
    }
}
