/*
 * Builds and sends the social server's requests: each public method packs its arguments as
 * byte-keyed parameters and hands them to the base game's SendOperation. The instance methods go
 * through Send, which adds the account's game reference from the login game and the selected
 * character's id. The static character methods (list, create, select, delete) send only the
 * parameters they are given. The selected character is looked up anew on each read from
 * PlayerCharacters, so name, icon and level follow the last list the server sent. The only state
 * of its own is the auction page number, kept between page requests.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Nebula.Client;
using Nebula.Client.Guilds;
using Nebula.Client.Inventory;
using Nebula.Client.Notifications;
using Nebula.Mmo.Games.Strategies;
using ServerClientCommon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games
{
    /// <summary>
    /// The select-character (social) server connection: characters, mail, guild, group, friends,
    /// auction, store, bank, election. It stays open while the player is in the world. Every
    /// request carries the account's game reference and the selected character.
    /// </summary>
    public class SelectCharacterGame : BaseGame
    {
        /// <summary>
        /// Zero-based index of the auction page last asked for; it goes back to 0 when the filters
        /// change and the previous-page request never takes it below 0.
        /// </summary>
        private int mAuctionPage;

        /// <summary>
        /// Hands the base game one strategy for the connected state and one for the disconnected
        /// state.
        /// </summary>
        public SelectCharacterGame(MmoEngine engine)
            : base(engine, new SelectCharacterConnectedStrategy(), new SelectCharacterDisconnectedStrategy())
        {
        }

        /// <summary>
        /// All static members work on the engine's select-character game, so MmoEngine.Get must be
        /// set up before any of them is called.
        /// </summary>
        public static SelectCharacterGame Instance()
        {
            return MmoEngine.Get.SelectCharacterGame;
        }

        public override GameType GameType
        {
            get { return GameType.SelectCharacter; }
        }

        /// <summary>
        /// On Connect, DefaultStrategy.OnPeerStatusChanged passes this state to SetStrategy; on a
        /// failed connect, a timeout or a disconnect it passes DisconnectedState.
        /// </summary>
        public override GameState ConnectedState
        {
            get { return GameState.SelectCharacterConnected; }
        }

        public override GameState DisconnectedState
        {
            get { return GameState.SelectCharacterDisconnected; }
        }

        /// <summary>The characters of the logged user as the server sent them last.</summary>
        public ClientPlayerCharactersContainer PlayerCharacters { get; set; }

        /// <summary>
        /// Finds the character whose id equals SelectedCharacterId in the current list. It is null
        /// when no list has arrived yet or no character matches, and then the name, icon and level
        /// below fall back to an empty string or 0.
        /// </summary>
        private static ClientPlayerCharacter selectedCharacter
        {
            get
            {
                var characters = Instance().PlayerCharacters;
                return characters == null ? null : characters.Characters.FirstOrDefault(c => c.CharacterId == characters.SelectedCharacterId);
            }
        }

        /// <summary>
        /// Empty string until a character list is received; after that, the id as the server sent
        /// it, even if no character in the list has that id.
        /// </summary>
        public static string selectedCharacterID
        {
            get { return Instance().PlayerCharacters != null ? Instance().PlayerCharacters.SelectedCharacterId : string.Empty; }
        }

        public static string characterName
        {
            get { return selectedCharacter != null ? selectedCharacter.CharacterName : string.Empty; }
        }

        public static int characterIcon
        {
            get { return selectedCharacter != null ? selectedCharacter.icon : 0; }
        }

        public static int characterLevel
        {
            get { return selectedCharacter != null ? selectedCharacter.Level : 0; }
        }

        /// <summary>The level of the selected character.</summary>
        public int playerLevel
        {
            get { return characterLevel; }
        }

        /// <summary>
        /// These static requests call SendOperation directly rather than Send, so they carry the
        /// game reference passed in and no character id unless one is an argument, as for
        /// SelectCharacter and DeleteCharacter.
        /// </summary>
        public static void GetCharacters(string gameRef, string login)
        {
            Instance().SendOperation((byte)OpCodes.GetCharacters, new Dictionary<byte, object> { { (byte)ParameterCode.GameRef, gameRef }, { (byte)ParameterCode.Login, login } });
        }

        public static void CreateCharacter(string gameRef, Race race, Workshop workshop, string name, int icon)
        {
            // Race and workshop go as the byte values of their enums, the icon as an int.
            Instance().SendOperation((byte)OpCodes.CreateCharacter, new Dictionary<byte, object> {
                { (byte)ParameterCode.GameRef, gameRef }, { (byte)ParameterCode.Race, (byte)race }, { (byte)ParameterCode.Workshop, (byte)workshop },
                { (byte)ParameterCode.Name, name }, { (byte)ParameterCode.Icon, icon } });
        }

        public static void SelectCharacter(string gameRef, string characterId)
        {
            Instance().SendOperation((byte)OpCodes.SelectCharacter, new Dictionary<byte, object> { { (byte)ParameterCode.GameRef, gameRef }, { (byte)ParameterCode.CharacterId, characterId } });
        }

        public static void DeleteCharacter(string gameRef, string characterId)
        {
            Instance().SendOperation((byte)OpCodes.DeleteCharacter, new Dictionary<byte, object> { { (byte)ParameterCode.GameRef, gameRef }, { (byte)ParameterCode.CharacterId, characterId } });
        }

        public void GetMails() { Send(OpCodes.GetMails); }
        public void DeleteMailMessage(string messageId) { Send(OpCodes.DeleteMailMessage, ParameterCode.Id, messageId); }
        public void TakeAttachment(string messageId, string attachmentId) { Send(OpCodes.MoveAttachmentToStation, ParameterCode.Id, messageId, ParameterCode.ItemId, attachmentId); }
        public void ResetMailMessageCount() { Send(OpCodes.ResetMailMessageCount); }

        public void WriteMailMessage(string login, string title, string body, InventoryType source, IDCountPair[] items)
        {
            // Attachments go as a table from item id to count. If the same id appears twice, the
            // later count replaces the earlier: (a, 2) then (a, 5) sends a → 5. An empty array
            // sends an empty table.
            var attachments = new ExitGames.Client.Photon.Hashtable();
            foreach (var item in items)
            {
                attachments[item.ID] = item.count;
            }
            Send(OpCodes.CreateMailMessage, ParameterCode.Login, login, ParameterCode.Title, title, ParameterCode.Body, body,
                ParameterCode.InventoryType, (byte)source, ParameterCode.Items, attachments);
        }

        public void GetNotifications() { Send(OpCodes.GetNotifications); }
        /// <summary>
        /// The notification is answered by its id alone; Accept true agrees, false declines.
        /// </summary>
        public void HandleNotification(Notification notification, bool accept) { Send(OpCodes.HandleNotification, ParameterCode.Id, notification.id, ParameterCode.Accept, accept); }

        public void GetGuild(int unused) { Send(OpCodes.GetGuild); }
        public void CreateGuild(string name, string description) { Send(OpCodes.CreateGuild, ParameterCode.Name, name, ParameterCode.Description, description); }
        /// <summary>Invites the character of the player's current target, the one the target menu acts on.</summary>
        public void InviteToGuild() { Send(OpCodes.InviteGuild, ParameterCode.TargetId, NetworkGame.Instance().Avatar.Target.targetItem.character.characterID); }
        public void RequestToGuild(string guildId) { Send(OpCodes.RequestToGuild, ParameterCode.Id, guildId); }
        public void ExitGuild() { Send(OpCodes.ExitGuild); }
        public void DeleteGuild() { Send(OpCodes.DeleteGuild); }
        /// <summary>
        /// Opening and closing share one operation; only the Accept flag differs, true for open and
        /// false for closed.
        /// </summary>
        public void OpenGuild() { Send(OpCodes.SetGuildOpened, ParameterCode.Accept, true); }
        public void CloseGuild() { Send(OpCodes.SetGuildOpened, ParameterCode.Accept, false); }
        public void FindGuilds() { Send(OpCodes.FindGuilds); }
        /// <summary>
        /// The status enum goes as its int value under Status, the member by character id under
        /// TargetId.
        /// </summary>
        public void ChangeGuildMemberStatus(GuildMember member, GuildMemberStatus status) { Send(OpCodes.ChangeGuildMemberStatus, ParameterCode.TargetId, member.characterID, ParameterCode.Status, (int)status); }
        public void KickGuildMember(GuildMember member) { Send(OpCodes.KickGuildMember, ParameterCode.TargetId, member.characterID); }
        public void MakeAdmiral(GuildMember member) { Send(OpCodes.MakeAdmiral, ParameterCode.TargetId, member.characterID); }

        public void FindGroups() { Send(OpCodes.FindGroups); }
        public void InviteToGroup(string characterId) { Send(OpCodes.InviteToGroup, ParameterCode.TargetId, characterId); }
        public void RequestToFoundedGroup(string groupId) { Send(OpCodes.RequestToGroup, ParameterCode.Id, groupId); }
        public void KickFromGroup(string characterId) { Send(OpCodes.KickFromGroup, ParameterCode.TargetId, characterId); }
        public void SetGroupLeader(string characterId) { Send(OpCodes.SetGroupLeader, ParameterCode.TargetId, characterId); }
        public void SetGroupOpened(bool opened) { Send(OpCodes.SetGroupOpened, ParameterCode.Accept, opened); }
        public void ExitGroup() { Send(OpCodes.ExitGroup); }

        /// <summary>
        /// Sends a chat message to a channel under the keys of the chat event: the group, the
        /// receiver (empty for the whole group), the text and the linked objects ("id", "type",
        /// "name" tables); the server sends it back as a chat event to the sender and the receivers.
        /// </summary>
        public void SendChatMessage(ChatGroup group, string targetLogin, string targetCharacterId, string message, Hashtable[] links)
        {
            // Chat keys are ParameterKey values where the other requests use ParameterCode; Send
            // casts both to bytes in the same way. A null target login or character id goes as an
            // empty string. The sender's login and the selected character's name are filled in
            // here, and the name is empty if no character is selected.
            Send(OpCodes.SendChatMessage, ParameterKey.ChatMessageSourceLogin, Engine.LoginGame.login, ParameterKey.CharacterName, characterName,
                ParameterKey.ChatMessageGroup, (int)group, ParameterKey.ChatMessageTargetLogin, targetLogin ?? string.Empty,
                ParameterKey.ChatMessageTargetCharacterId, targetCharacterId ?? string.Empty, ParameterKey.ChatMessageMessage, message,
                ParameterKey.ChatMessageLinks, links);
        }

        public void GetFriends() { Send(OpCodes.GetFriends); }
        public void InviteFriend(string characterId, string login) { Send(OpCodes.InviteFriend, ParameterCode.TargetId, characterId, ParameterCode.Login, login); }
        public void RemoveFriend(string gameRef, string login) { Send(OpCodes.RemoveFriend, ParameterCode.TargetId, gameRef, ParameterCode.Login, login); }

        /// <summary>Asks for the auction page shown now with the filters set; changed filters start again from the first page.</summary>
        public void GetCurrentAuctionPage(bool filtersChanged)
        {
            if (filtersChanged)
            {
                mAuctionPage = 0;
            }
            // The filters are read again from the auction data on every call, so each page is
            // requested with the filters set at that moment. For example, after pages 0, 1 and 2,
            // GetCurrentAuctionPage(true) asks for page 0.
            Send(OpCodes.GetAuctionItems, ParameterCode.Page, mAuctionPage, ParameterCode.Filters, GameData.instance.auction.GetFiltersInfo());
        }

        public void GetNextAuctionPage()
        {
            // The client sets no upper bound; the counter grows by one on each call.
            mAuctionPage++;
            GetCurrentAuctionPage(false);
        }

        /// <summary>The page before the current one; the first page stays the first.</summary>
        public void GetPrevAuctionPage()
        {
            // At page 0 the number stays 0 but the request is still sent, so the first page is
            // fetched again.
            if (mAuctionPage > 0)
            {
                mAuctionPage--;
            }
            GetCurrentAuctionPage(false);
        }

        public void Buy(string storeItemId) { Send(OpCodes.BuyProduct, ParameterCode.ItemId, storeItemId); }
        /// <summary>
        /// The source inventory goes as the byte of its enum; count and price go as ints.
        /// </summary>
        public void PutToAuction(string itemId, InventoryType source, int count, int price) { Send(OpCodes.PutToAuction, ParameterCode.ItemId, itemId, ParameterCode.InventoryType, (byte)source, ParameterCode.Count, count, ParameterCode.Price, price); }
        public void RemoveAuctionItem(string storeItemId) { Send(OpCodes.RemoveProduct, ParameterCode.ItemId, storeItemId); }
        public void SetNewPrice(string storeItemId, int price) { Send(OpCodes.SetNewPrice, ParameterCode.ItemId, storeItemId, ParameterCode.Price, price); }
        public void GetPlayerStore() { Send(OpCodes.GetPlayerStore); }
        public void GetPvpStore() { Send(OpCodes.GetPvpStore); }
        public void BuyPvpItem(string type) { Send(OpCodes.BuyPVPItem, ParameterCode.ItemId, type); }
        public void BuyConsumableItem(string id) { Send(OpCodes.BuyConsumableItem, ParameterCode.ItemId, id); }

        /// <summary>
        /// The bank requests name only the item and the count; which inventory the items come from
        /// and go to depends on the operation code.
        /// </summary>
        public void MoveStationToBank(string itemId, int count) { Send(OpCodes.MoveStationToBank, ParameterCode.ItemId, itemId, ParameterCode.Count, count); }
        public void MoveBankToStation(string itemId, int count) { Send(OpCodes.MoveBankToStation, ParameterCode.ItemId, itemId, ParameterCode.Count, count); }
        public void RemoveBankItem(string itemId, int count) { Send(OpCodes.RemoveBankItem, ParameterCode.ItemId, itemId, ParameterCode.Count, count); }
        public void BuyBankMaxSlots() { Send(OpCodes.BuyBankMaxSlots); }

        /// <summary>Sells items to the vendor of the game server the player is on.</summary>
        public void SellToNPC(InventoryType source, string itemId, int count, string serverId) { Send(OpCodes.SellToNPC, ParameterCode.InventoryType, (byte)source, ParameterCode.ItemId, itemId, ParameterCode.Count, count, ParameterCode.ServerId, serverId); }

        public void GetRaceCommands() { Send(OpCodes.GetRaceCommands); }
        public void GetRaceStats() { Send(OpCodes.GetRaceStats); }
        public void GetElectionInfo() { Send(OpCodes.GetElectionInfo); }
        public void GetCandidates() { Send(OpCodes.GetCandidates); }
        public void AdSelfAsCandidate() { Send(OpCodes.AddCandidate); }
        public void CheckICandidate() { Send(OpCodes.CheckCandidate); }
        public void CheckIVoted() { Send(OpCodes.CheckVoted); }
        public void Vote(string characterId) { Send(OpCodes.Vote, ParameterCode.TargetId, characterId); }

        /// <summary>Sends the operation with the given key/value pairs (ParameterCode or ParameterKey keys), the game reference and the selected character.</summary>
        private void Send(OpCodes code, params object[] pairs)
        {
            var parameters = new Dictionary<byte, object>();
            // Reads the arguments as key/value pairs, with keys at even indexes and values after
            // them. A trailing key with no value is dropped, and a key given twice keeps its last
            // value. For example, (Id, "m1", ItemId, "a7") gives Id → "m1" and ItemId → "a7".
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                parameters[(byte)(ParameterCode)pairs[i]] = pairs[i + 1];
            }
            // These are written after the pairs, so the game reference and the selected character
            // id replace any values passed for those keys. When no character is selected, the id
            // is an empty string.
            parameters[(byte)ParameterCode.GameRef] = Engine.LoginGame.GameRefId;
            parameters[(byte)ParameterCode.CharacterId] = selectedCharacterID;
            SendOperation((byte)code, parameters);
        }
    }
}
