/*
 * Sets up the client strategy for the character-selection state while a connection is open. Its
 * constructor registers one handler object for each server event code and each operation code this
 * state deals with, keyed by the code cast to a byte. The event codes cover notifications,
 * character, guild, chat, group, player store, mail and generic updates. The operation codes cover
 * characters, mail, notifications, guilds, store and auction, bank, PvP items, groups, friends,
 * race data and elections. The State property tells which game state this strategy belongs to.
 */
using Nebula.Mmo.Games.Strategies.Events.SelectCharacter;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using Nebula.Mmo.Games.Strategies.Operations.Login;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies
{
    /// <summary>
    /// All registration happens in the constructor, so the full set of handlers exists as soon as
    /// the strategy is built, and this class adds none later.
    /// </summary>
    public class SelectCharacterConnectedStrategy:DefaultStrategy
    {
        public SelectCharacterConnectedStrategy()
        {
            // Event handlers: each GameEventCodes value is cast to byte to form its key, so a code
            // must fit in 0–255 to keep a slot of its own.
            AddEventHandler((byte)GameEventCodes.UpdateNotifications, new UpdateNotificationsEvent());
            AddEventHandler((byte)GameEventCodes.UpdateCharacter, new UpdateCharacterEvent());
            AddEventHandler((byte)GameEventCodes.GuildUpdate, new GuildUpdateEvent());
            AddEventHandler((byte)GameEventCodes.ChatMessage, new ChatMessageEvent());
            AddEventHandler((byte)GameEventCodes.GroupUpdate,new GroupUpdateEvent());
            AddEventHandler((byte)GameEventCodes.GroupRemoved,new GroupRemovedEvent());
            AddEventHandler((byte)GameEventCodes.UpdatePlayerStore,new PlayerStoreUpdateEvent());
            AddEventHandler((byte)GameEventCodes.MailUpdated, new MailUpdatedEvent());
            AddEventHandler((byte)GameEventCodes.Generic, new GenericEvent());
            // Operation handlers use OpCodes values cast to byte as keys in the same way, and each
            // line creates a fresh handler instance.
            AddOperationHandler((byte)OpCodes.GetCharacters, new GetCharactersOperation());
            AddOperationHandler((byte)OpCodes.CreateCharacter, new CreateCharacterOperation());
            AddOperationHandler((byte)OpCodes.DeleteCharacter, new DeleteCharacterOperation());
            AddOperationHandler((byte)OpCodes.SelectCharacter, new SelectCharacterOperation());
            AddOperationHandler((byte)OpCodes.GetMails, new GetMailsOperation());
            AddOperationHandler((byte)OpCodes.CreateMailMessage, new WriteMailMessageOperation());
            AddOperationHandler((byte)OpCodes.DeleteMailMessage, new DeleteMailMessageOperation());
            AddOperationHandler((byte)OpCodes.MoveAttachmentToStation, new MoveAttachmentToStationOperation());
            AddOperationHandler((byte)OpCodes.InvokeMethodOperation, new InvokeMethodOperation());
            AddOperationHandler((byte)OpCodes.GetNotifications, new GetNotificationsOperation());
            AddOperationHandler((byte)OpCodes.HandleNotification, new HandleNotificationOperation());
            AddOperationHandler((byte) OpCodes.GetGuild, new GetGuildOperation());
            AddOperationHandler((byte) OpCodes.CreateGuild, new CreateGuildOperation());
            AddOperationHandler((byte) OpCodes.InviteGuild, new InviteGuildOperation());
            AddOperationHandler((byte) OpCodes.ExitGuild, new ExitGuildOperation());
            AddOperationHandler((byte) OpCodes.SetGuildDescription, new SetGuildDescriptionOperation());
            AddOperationHandler((byte) OpCodes.ChangeGuildMemberStatus, new ChangeGuildMemberStatusOperation());
            AddOperationHandler((byte) OpCodes.DeleteGuild, new DeleteGuildOperation());
            AddOperationHandler((byte)OpCodes.GetPlayerStore,new GetPlayerStoreOperation());
            AddOperationHandler((byte)OpCodes.BuyProduct,new BuyAuctionItemOperation());
            AddOperationHandler((byte)OpCodes.RemoveProduct,new RemoveAuctionItemOperation());
            AddOperationHandler((byte)OpCodes.SetNewPrice,new SetNewPriceOperation());
            AddOperationHandler((byte)OpCodes.MoveStationToBank,new MoveFromStationToBankOperation());
            AddOperationHandler((byte)OpCodes.MoveBankToStation, new MoveFromBankToStationOperation());
            AddOperationHandler((byte)OpCodes.RemoveBankItem, new MoveFromBankToStationOperation());
            AddOperationHandler((byte)OpCodes.BuyBankMaxSlots, new MoveFromBankToStationOperation());
            AddOperationHandler((byte)OpCodes.BuyPVPItem, new BuyPvpItemOperation());
            AddOperationHandler((byte)OpCodes.ResetMailMessageCount, new ResetMailMessageCountOperation());
            AddOperationHandler((byte)OpCodes.FindGuilds, new FindGuildsOperation());
            // Four guild codes share the GuildChangeOperation type, each with a separate instance,
            // so anything that differs between those codes has to be handled inside that type
            // rather than here.
            AddOperationHandler((byte)OpCodes.RequestToGuild, new GuildChangeOperation());
            AddOperationHandler((byte)OpCodes.SetGuildOpened, new GuildChangeOperation());
            AddOperationHandler((byte)OpCodes.KickGuildMember, new GuildChangeOperation());
            AddOperationHandler((byte)OpCodes.MakeAdmiral, new GuildChangeOperation());
            AddOperationHandler((byte)OpCodes.FindGroups, new FindGroupsOperation());
            // Six group codes share GroupChangeOperation in the same way, one instance per code.
            AddOperationHandler((byte)OpCodes.InviteToGroup, new GroupChangeOperation());
            AddOperationHandler((byte)OpCodes.RequestToGroup, new GroupChangeOperation());
            AddOperationHandler((byte)OpCodes.KickFromGroup, new GroupChangeOperation());
            AddOperationHandler((byte)OpCodes.SetGroupLeader, new GroupChangeOperation());
            AddOperationHandler((byte)OpCodes.SetGroupOpened, new GroupChangeOperation());
            AddOperationHandler((byte)OpCodes.ExitGroup, new GroupChangeOperation());
            AddOperationHandler((byte)OpCodes.GetFriends, new GetFriendsOperation());
            // Inviting and removing friends both go to FriendChangeOperation, one instance each.
            AddOperationHandler((byte)OpCodes.InviteFriend, new FriendChangeOperation());
            AddOperationHandler((byte)OpCodes.RemoveFriend, new FriendChangeOperation());
            AddOperationHandler((byte)OpCodes.GetAuctionItems, new GetAuctionItemsOperation());
            AddOperationHandler((byte)OpCodes.PutToAuction, new PutToAuctionOperation());
            AddOperationHandler((byte)OpCodes.SellToNPC, new SellToNPCOperation());
            AddOperationHandler((byte)OpCodes.GetPvpStore, new GetPvpStoreOperation());
            AddOperationHandler((byte)OpCodes.BuyConsumableItem, new BuyConsumableItemOperation());
            AddOperationHandler((byte)OpCodes.GetRaceCommands, new GetRaceCommandsOperation());
            AddOperationHandler((byte)OpCodes.GetRaceStats, new GetRaceStatsOperation());
            // Election requests: general info, the candidate list, candidate and vote checks,
            // adding a candidate, and casting a vote.
            AddOperationHandler((byte)OpCodes.GetElectionInfo, new GetElectionInfoOperation());
            AddOperationHandler((byte)OpCodes.GetCandidates, new GetCandidatesOperation());
            AddOperationHandler((byte)OpCodes.CheckCandidate, new CheckCandidateOperation());
            AddOperationHandler((byte)OpCodes.CheckVoted, new CheckVotedOperation());
            AddOperationHandler((byte)OpCodes.AddCandidate, new AddCandidateOperation());
            AddOperationHandler((byte)OpCodes.Vote, new VoteOperation());
        }
        
        /// <summary>
        /// Returns a constant, so this strategy always reports the connected character-selection
        /// state.
        /// </summary>
        public override GameState State
        {
            get { return GameState.SelectCharacterConnected; }
        }
        
        
    }
}
