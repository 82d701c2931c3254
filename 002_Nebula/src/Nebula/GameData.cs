/*
 * Holds one shared instance of the client's data objects, which other code reaches through
 * GameData.instance. Every collection is a read-only auto-property created once with the instance
 * and never replaced. Updates therefore change these objects in place, and a reference taken to
 * any of them stays valid. Some properties are computed fresh on each read from that data:
 * playerInfo, pvpPoints, guildExists and the race-command checks.
 */
using Nebula.Client;
using Nebula.Client.Auction;
using Nebula.Client.Election;
using Nebula.Client.Friends;
using Nebula.Client.Groups;
using Nebula.Client.Guilds;
using Nebula.Client.Inventory;
using Nebula.Client.Mail;
using Nebula.Client.Notifications;
using Nebula.Client.PvpStore;
using Nebula.Client.RaceCommand;
using Nebula.Client.Races;
using Nebula.Client.Store;
using Nebula.Mmo.Games;

namespace Nebula
{
    /// <summary>
    /// The client's copy of the player's data that the servers send: mail, guild, group,
    /// notifications, chat, store, friends, searches, election and race command.
    /// </summary>
    public class GameData
    {
        /// <summary>
        /// The instance is created when the type is first used and is never reassigned.
        /// </summary>
        private static readonly GameData sInstance = new GameData();

        public static GameData instance
        {
            get { return sInstance; }
        }

        public ClientMailBox mailBox { get; } = new ClientMailBox();
        public Guild guild { get; } = new Guild();
        public Group group { get; } = new Group();
        public ClientNotifications notifications { get; } = new ClientNotifications();
        public ClientChat Chat { get; } = new ClientChat();
        public ClientPlayerStore store { get; } = new ClientPlayerStore();

        public FoundedGuildCollection foundedGuilds { get; } = new FoundedGuildCollection();
        public FoundedGroupCollection foundedGroups { get; } = new FoundedGroupCollection();
        public ClientFriends friends { get; } = new ClientFriends();
        public ElectionInfo election { get; } = new ElectionInfo();
        public CommanderCandidateCollection candidates { get; } = new CommanderCandidateCollection();
        public RaceCommandCollection raceCommands { get; } = new RaceCommandCollection();
        public RaceStatCollection raceStats { get; } = new RaceStatCollection();

        public ClientInventory inventory { get; } = new ClientInventory();
        /// <summary>
        /// The station starts from an empty Photon Hashtable, so it holds no loaded data at first.
        /// </summary>
        public ClientWorkhouseStation station { get; } = new ClientWorkhouseStation(new ExitGames.Client.Photon.Hashtable());
        public ClientBank bank { get; } = new ClientBank();
        public ClientAuction auction { get; } = new ClientAuction();
        public ClientConsumables consumables { get; } = new ClientConsumables();
        public ClientPvpStore pvpStore { get; } = new ClientPvpStore();
        public ItemPriceCollection itemPriceCollection { get; } = new ItemPriceCollection();
        public ClientShip ship { get; } = new ClientShip();
        public ClientPlayerStats stats { get; } = new ClientPlayerStats();
        public ClientPlayerSkills skills { get; } = new ClientPlayerSkills();

        public Nebula.Client.Worlds.ClientWorlds worlds { get; } = new Nebula.Client.Worlds.ClientWorlds();
        /// <summary>The world the player is in.</summary>
        public Nebula.Client.Worlds.ClientWorld World { get; } = new Nebula.Client.Worlds.ClientWorld();
        public ClientCurrentObjectContainer CurrentObjectContainer { get; } = new ClientCurrentObjectContainer();

        /// <summary>The player's ship as it was when it left the world (e.g. docked at a station).</summary>
        public Nebula.Mmo.Items.MyItem savedPlayer { get; set; }

        /// <summary>The selected character (level, experience...), or null before one is selected.</summary>
        public ClientPlayerCharacter playerInfo
        {
            get
            {
                // The result is null when MmoEngine.Get is null or it has no character list.
                // Otherwise it is whatever SelectedCharacter returns. It is looked up on every
                // read and never cached.
                var characters = MmoEngine.Get != null ? MmoEngine.Get.SelectCharacterGame.PlayerCharacters : null;
                return characters == null ? null : characters.SelectedCharacter();
            }
        }

        /// <summary>True once the server confirmed a respawn of the player's ship.</summary>
        public bool respawned { get; private set; }

        public void SetRespawnFlag()
        {
            // This setter only ever sets the flag to true; nothing in this class turns it back to
            // false.
            respawned = true;
        }

        public int pvpPoints
        {
            get { return store.pvpPoints; }
        }

        public bool HasMoneyFor(int price)
        {
            // An equal amount is enough: with 100 credits, a price of 100 returns true and a price
            // of 101 returns false.
            return store.credits >= price;
        }

        /// <summary>The count of unread mail messages the server announced last.</summary>
        public int newMailMessageCount { get; set; }

        public bool guildExists
        {
            // A null or empty guild id means the player has no guild.
            get { return !string.IsNullOrEmpty(guild.id); }
        }

        public bool mePlayerInNotGroup
        {
            get { return !group.has; }
        }

        public bool IsNotFriend(string gameRefID)
        {
            return !friends.IsFriend(gameRefID);
        }

        /// <summary>The selected character commands the player's race.</summary>
        public bool iAmIsRaceCommander
        {
            get
            {
                RaceCommand command = raceCommands.GetCommand(NetworkGame.playerRace);
                // This is true only when the race has a command, that command has a commander, and
                // the commander's characterID equals the selected character's id. A missing
                // command gives false rather than an exception.
                return command != null && command.hasCommander && command.GetCommander().characterID == SelectCharacterGame.selectedCharacterID;
            }
        }

        /// <summary>An admiral post of the player's race is free.</summary>
        public bool hasSlotForAdmiral
        {
            get
            {
                RaceCommand command = raceCommands.GetCommand(NetworkGame.playerRace);
                // This is true when at least one of the two admiral posts is empty. With the first
                // filled and the second empty it is true; with both filled, or with no command, it
                // is false.
                return command != null && (!command.hasFirstAdmiral || !command.hasSecondAdmiral);
            }
        }

        public bool IsCommanderOrAdmiral(string characterID)
        {
            RaceCommand command = raceCommands.GetCommand(NetworkGame.playerRace);
            // With no command for the player's race the answer is false; otherwise the check is
            // left to the command.
            return command != null && command.IsCommanderOrAdmiral(characterID);
        }
    }
}
