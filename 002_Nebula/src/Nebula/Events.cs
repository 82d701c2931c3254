using System;
using Common;
using Nebula.Mmo.Games;
using Nebula.Client.News;

namespace Nebula
{
    /// <summary>
    /// The game's event hub: each Evt method raises its event for the views that listen.
    /// </summary>
    public static class Events
    {
        public static event Action<GameState, GameState> GameStateChanged;
        public static event Action<GameType, GameState> GameBehaviourChanged;
        public static event Action<int> UsersOnlineReceived;
        public static event Action<ReturnCode, object> CharacterCreate;
        public static event Action MailBoxUpdated;
        public static event Action GuildUpdate;
        public static event Action NotificationsUpdated;
        public static event Action<int> NewNotificationFired;
        public static event Action GroupRemoved;
        public static event Action<object> CooperativeGroupUpdated;
        public static event Action PlayerStoreUpdated;
        public static event Action<string, float> SettingChanged;
        public static event Action<string, bool> BoolSettingChanged;
        public static event Action<string, string> StringSettingChanged;
        public static event Action<News> NewsReceived;

        public static void EvtGameStateChanged(GameState oldState, GameState newState)
        {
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

        public static void EvtCooperativeGroupUpdated(object group)
        {
            if (CooperativeGroupUpdated != null) CooperativeGroupUpdated(group);
        }

        public static void EvtPlayerStoreUpdated()
        {
            if (PlayerStoreUpdated != null) PlayerStoreUpdated();
        }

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

        public static void EvtNewsReceived(News news)
        {
            if (NewsReceived != null) NewsReceived(news);
        }
    }
}
