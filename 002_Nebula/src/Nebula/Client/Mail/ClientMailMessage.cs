using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Mail
{
    /// <summary>
    /// One mail message: sender, title and body.
    /// </summary>
    public class ClientMailMessage
    {
        public ClientMailMessage(string id, Hashtable info)
        {
            this.id = id;
            senderLogin = info.GetValue<string>("sender", string.Empty);
            title = info.GetValue<string>("title", string.Empty);
            body = info.GetValue<string>("body", string.Empty);
        }

        public string id { get; private set; }
        public string senderLogin { get; private set; }
        public string title { get; private set; }
        public string body { get; private set; }
    }
}
