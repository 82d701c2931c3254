using Nebula.Client;
using Nebula.Client.Groups;
using Nebula.Client.Guilds;
using Nebula.Client.Mail;
using Nebula.Client.Notifications;
using Nebula.Client.Store;

namespace Nebula
{
    /// <summary>
    /// The client's copy of the player's data that the servers send: mail, guild, group,
    /// notifications, chat and store.
    /// </summary>
    public class GameData
    {
        private static readonly GameData sInstance = new GameData();

        public static GameData instance
        {
            get { return sInstance; }
        }

        public ClientMailBox mailBox { get; } = new ClientMailBox();
        public Guild guild { get; } = new Guild();
        public ClientCooperativeGroup group { get; } = new ClientCooperativeGroup();
        public ClientNotifications notifications { get; } = new ClientNotifications();
        public ClientChat Chat { get; } = new ClientChat();
        public ClientPlayerStore store { get; } = new ClientPlayerStore();
    }
}
