/*
 * Serves as a static publish point between the code that receives game data and the views that
 * show it. Views subscribe with += and unsubscribe with -= on the public events. Each raising
 * method checks for subscribers and then calls every handler synchronously on the caller's thread,
 * in the order they subscribed. A handler that throws stops the handlers after it, and the
 * exception reaches the code that raised the event. Because the events are static, a subscriber
 * stays referenced until it unsubscribes. Only EvtNewMailMessageCountChanged does more than pass
 * its arguments on.
 */
using System;
using Common;
using Nebula.Client;
using Nebula.Client.News;
using Nebula.Mmo.Games;

namespace Nebula
{
    /// <summary>
    /// The game's event hub: each Evt method raises its event for the views that listen.
    /// </summary>
    public static class Events
    {
        /// <summary>
        /// Handlers receive the previous state first and the new state second.
        /// </summary>
        public static event Action<GameState, GameState> GameStateChanged;
        public static event Action<GameType, GameState> GameBehaviourChanged;
        public static event Action<int> UsersOnlineReceived;
        /// <summary>
        /// The object argument is handed over untyped, so each handler must cast it to whatever the
        /// raising code passed.
        /// </summary>
        public static event Action<ReturnCode, object> CharacterCreate;
        public static event Action MailBoxUpdated;
        public static event Action GuildUpdate;
        public static event Action NotificationsUpdated;
        /// <summary>
        /// Carries a count of notifications, as the raising method's parameter name says.
        /// </summary>
        public static event Action<int> NewNotificationFired;
        public static event Action GroupRemoved;
        public static event Action<Group> CooperativeGroupUpdated;
        public static event Action PlayerStoreUpdated;
        public static event Action FriendsUpdated;
        public static event Action<News> NewsReceived;
        public static event Action FindGuildsReceived;
        public static event Action SearchGroupResultUpdated;
        /// <summary>
        /// The bool is passed through from EvtMailMessageSended unchanged.
        /// </summary>
        public static event Action<bool> MailMessageSended;
        public static event Action<int> NewMailMessageCountChanged;
        public static event Action ElectionInfoUpdated;
        public static event Action CandidatesUpdated;
        public static event Action RaceCommandsReceived;
        public static event Action RaceStatsReceived;
        public static event Action<string> NewRaceCommanderElected;
        /// <summary>
        /// There are three setting events, one per value type (float, bool, string). A view that
        /// watches a key must subscribe to the event that matches that key's type.
        /// </summary>
        public static event Action<string, float> SettingChanged;
        public static event Action<string, bool> BoolSettingChanged;
        public static event Action<string, string> StringSettingChanged;
        public static event Action AuctionUpdated;
        public static event Action<int> CreditsAdded;
        public static event Action<bool> ConsumablePurchased;
        public static event Action PlayerInventoryUpdated;
        public static event Action StationUpdated;
        public static event Action CombatStatsUpdated;
        /// <summary>
        /// Carries the container's type as a byte and its id as a string, so a handler can ignore
        /// containers it does not show.
        /// </summary>
        public static event Action<byte, string> ContainerContentUpdated;

        public static void EvtGameStateChanged(GameState oldState, GameState newState)
        {
            // The check matters because invoking an event with no subscribers would throw a
            // NullReferenceException. Every raising method below repeats the same guard.
            if (GameStateChanged != null) GameStateChanged(oldState, newState);
        }

        public static void EvtGameBehaviourChanged(GameType game, GameState state)
        {
            if (GameBehaviourChanged != null) GameBehaviourChanged(game, state);
        }

        public static void EvtUsersOnlineReceived(int count)
        {
            if (UsersOnlineReceived != null) UsersOnlineReceived(count);
        }

        /// <summary>
        /// The return code and payload go to handlers as they are; this method does not inspect
        /// them.
        /// </summary>
        public static void EvtCharacterCreate(ReturnCode code, object data)
        {
            if (CharacterCreate != null) CharacterCreate(code, data);
        }

        public static void EvtMailBoxUpdated()
        {
            if (MailBoxUpdated != null) MailBoxUpdated();
        }

        public static void EvtGuildUpdate()
        {
            if (GuildUpdate != null) GuildUpdate();
        }

        public static void EvtNotificationsUpdated()
        {
            if (NotificationsUpdated != null) NotificationsUpdated();
        }

        public static void EvtNewNotification(int count)
        {
            if (NewNotificationFired != null) NewNotificationFired(count);
        }

        public static void EvtGroupRemoved()
        {
            if (GroupRemoved != null) GroupRemoved();
        }

        public static void EvtCooperativeGroupUpdated(Group group)
        {
            if (CooperativeGroupUpdated != null) CooperativeGroupUpdated(group);
        }

        public static void EvtPlayerStoreUpdated()
        {
            if (PlayerStoreUpdated != null) PlayerStoreUpdated();
        }

        public static void EvtFriendsUpdated()
        {
            if (FriendsUpdated != null) FriendsUpdated();
        }

        public static void EvtFindGuildsReceived()
        {
            if (FindGuildsReceived != null) FindGuildsReceived();
        }

        public static void EvtSearchGroupResultUpdated()
        {
            if (SearchGroupResultUpdated != null) SearchGroupResultUpdated();
        }

        public static void EvtNewsReceived(News news)
        {
            if (NewsReceived != null) NewsReceived(news);
        }

        public static void EvtMailMessageSended(bool sent)
        {
            if (MailMessageSended != null) MailMessageSended(sent);
        }

        /// <summary>Keeps the count in GameData for views that open later, then tells the open ones.</summary>
        public static void EvtNewMailMessageCountChanged(int count)
        {
            // The count is stored before the event is raised, so handlers that read
            // GameData.instance.newMailMessageCount already see the new value. The count is also
            // kept when no view is listening.
            GameData.instance.newMailMessageCount = count;
            if (NewMailMessageCountChanged != null) NewMailMessageCountChanged(count);
        }

        public static void EvtElectionInfoUpdated()
        {
            if (ElectionInfoUpdated != null) ElectionInfoUpdated();
        }

        public static void EvtCandidatesUpdated()
        {
            if (CandidatesUpdated != null) CandidatesUpdated();
        }

        public static void EvtRaceCommandsReceived()
        {
            if (RaceCommandsReceived != null) RaceCommandsReceived();
        }

        public static void EvtRaceStatsReceived()
        {
            if (RaceStatsReceived != null) RaceStatsReceived();
        }

        public static void EvtNewRaceCommanderElected(string commander)
        {
            if (NewRaceCommanderElected != null) NewRaceCommanderElected(commander);
        }

        /// <summary>
        /// The key and value are forwarded unchanged; nothing here stores the setting.
        /// </summary>
        public static void EvtSettingChanged(string key, float value)
        {
            if (SettingChanged != null) SettingChanged(key, value);
        }

        public static void EvtBoolSettingChanged(string key, bool value)
        {
            if (BoolSettingChanged != null) BoolSettingChanged(key, value);
        }

        public static void EvtStringSettingChanged(string key, string value)
        {
            if (StringSettingChanged != null) StringSettingChanged(key, value);
        }

        public static void EvtAuctionUpdated()
        {
            if (AuctionUpdated != null) AuctionUpdated();
        }

        /// <summary>
        /// This method is named with On rather than Evt, but it raises CreditsAdded with the same
        /// null guard.
        /// </summary>
        public static void OnCreditsAdded(int credits)
        {
            if (CreditsAdded != null) CreditsAdded(credits);
        }

        /// <summary>
        /// The flag is forwarded as given, so handlers can tell a direct purchase that is still
        /// running from other cases.
        /// </summary>
        public static void EvtConsumablePurchased(bool directPurchaseRunning)
        {
            if (ConsumablePurchased != null) ConsumablePurchased(directPurchaseRunning);
        }

        public static void EvtPlayerInventoryUpdated()
        {
            if (PlayerInventoryUpdated != null) PlayerInventoryUpdated();
        }

        /// <summary>The station hold (GameData station) was loaded again.</summary>
        public static void EvtStationUpdated()
        {
            if (StationUpdated != null) StationUpdated();
        }

        public static void EvtCombatStatsUpdated()
        {
            if (CombatStatsUpdated != null) CombatStatsUpdated();
        }

        /// <summary>The content of the container (item type, id) changed.</summary>
        public static void EvtContainerContentUpdated(byte containerType, string containerId)
        {
            // Both identifiers go to every subscriber; filtering by container is left to each
            // handler.
            if (ContainerContentUpdated != null) ContainerContentUpdated(containerType, containerId);
        }

        /// <summary>
        /// This second group of events follows the same pattern: each one is raised by its own
        /// method below with the same guard.
        /// </summary>
        public static event Action<int> ExpAdded;
        public static event Action<bool> MapToggled;
        public static event Action<int, bool> SkillUSed;
        public static event Action TargetSetted;
        public static event Action<bool> TargetUpdated;
        public static event Action<string, byte, string> ModelChanged;
        public static event Action<string, byte, bool> UnderConstructChanged;
        /// <summary>
        /// Handlers receive the item id together with the position as a UnityEngine.Vector3.
        /// </summary>
        public static event Action<string, UnityEngine.Vector3> TeleportJump;

        /// <summary>The player's ship received experience.</summary>
        public static void OnExpAdded(int exp)
        {
            if (ExpAdded != null) ExpAdded(exp);
        }

        public static void EvtMapToggled(bool visible)
        {
            if (MapToggled != null) MapToggled(visible);
        }

        /// <summary>The skill of the skill slot was used, with or without success.</summary>
        public static void EvtSkillUsed(int index, bool success)
        {
            // The slot index and the success flag are passed together, so a handler can react to
            // failed uses too.
            if (SkillUSed != null) SkillUSed(index, success);
        }

        /// <summary>The player's ship took the target the server set (or lost it).</summary>
        public static void EvtTargetSetted()
        {
            if (TargetSetted != null) TargetSetted();
        }

        public static void EvtTargetUpdated(bool hasTarget)
        {
            // False tells handlers that the ship now has no target.
            if (TargetUpdated != null) TargetUpdated(hasTarget);
        }

        public static void EvtModelChanged(string itemId, byte itemType, string modelId)
        {
            if (ModelChanged != null) ModelChanged(itemId, itemType, modelId);
        }

        public static void EvtUnderConstructChanged(string itemId, byte itemType, bool underConstruct)
        {
            // The item is identified by id and type byte, paired with its new under-construction
            // flag.
            if (UnderConstructChanged != null) UnderConstructChanged(itemId, itemType, underConstruct);
        }

        /// <summary>The player's ship teleports to the object (e.g. a mining station) at the position.</summary>
        public static void EvtTeleportJump(string itemId, UnityEngine.Vector3 position)
        {
            if (TeleportJump != null) TeleportJump(itemId, position);
        }
    }
}
