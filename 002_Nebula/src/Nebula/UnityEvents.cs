/*
 * Holds static events that the handling of server replies raises for views to subscribe to. Each
 * Evt method invokes its event with the arguments it was given, and does nothing when no handler
 * is subscribed. Subscribers attach to the events directly. Because the events are static, a
 * handler that is never removed stays referenced, and so does the object it belongs to.
 */
using System;
using System.Collections.Generic;
using Nebula.Client.Notifications;
using Nebula.Login;
using ServerClientCommon;

namespace Nebula
{
    /// <summary>
    /// Events of the server replies that the views listen to; each Evt method raises its event.
    /// </summary>
    public static class UnityEvents
    {
        public static event Action<LoggedUser, LoginReturnCode> LoginResponse;
        /// <summary>
        /// Arguments come in the order EvtUserRegistered takes them: the result code, then the
        /// login, then the game reference.
        /// </summary>
        public static event Action<LoginReturnCode, string, string> UserRegistered;
        public static event Action<LoginReturnCode> UserRecoverResponse;
        public static event Action<bool> AuctionPurchaseStatus;
        /// <summary>
        /// Handlers get the very dictionary passed to EvtNewNotifications, so a change one handler
        /// makes is seen by the handlers after it.
        /// </summary>
        public static event Action<Dictionary<string, Notification>> NewNotifications;
        public static event Action BankUpdated;
        /// <summary>
        /// Arguments are the old points, then the new points, as EvtPvpPointsUpdated receives them.
        /// </summary>
        public static event Action<int, int> PvpPointsUpdated;
        public static event Action PvpStoreReceived;

        /// <summary>
        /// Handlers run in the order they subscribed. If one throws, the rest are skipped and the
        /// exception reaches whoever called the Evt method.
        /// </summary>
        public static void EvtLoginResponse(LoggedUser user, LoginReturnCode code)
        {
            // Invoking an event with no subscribers would throw a NullReferenceException; every
            // Evt method below repeats this guard.
            if (LoginResponse != null) LoginResponse(user, code);
        }

        public static void EvtUserRegistered(LoginReturnCode code, string login, string gameRef)
        {
            if (UserRegistered != null) UserRegistered(code, login, gameRef);
        }

        public static void EvtUserRecoverResponse(LoginReturnCode code)
        {
            if (UserRecoverResponse != null) UserRecoverResponse(code);
        }

        public static void EvtAuctionPurchaseStatus(bool status)
        {
            if (AuctionPurchaseStatus != null) AuctionPurchaseStatus(status);
        }

        public static void EvtNewNotifications(Dictionary<string, Notification> notifications)
        {
            if (NewNotifications != null) NewNotifications(notifications);
        }

        public static void EvtBankUpdated()
        {
            if (BankUpdated != null) BankUpdated();
        }

        public static void EvtPvpPointsUpdated(int oldPoints, int newPoints)
        {
            if (PvpPointsUpdated != null) PvpPointsUpdated(oldPoints, newPoints);
        }

        public static void EvtPvpStoreReceived()
        {
            if (PvpStoreReceived != null) PvpStoreReceived();
        }

        public static event Action<string> GameServerIdReceived;
        public static event Action<Nebula.Client.MiningStationInfo> MiningStationInfoReceived;
        public static event Action<Nebula.Client.Planets.PlanetObjectInfo> PlanetObjectInfoReceived;
        public static event Action<Nebula.Client.PassiveBonuses.PassiveBonusInfo> PassiveBonusComplete;
        public static event Action<Nebula.Client.PassiveBonuses.PlayerPassiveBonuses> PlayerPassiveBonusesReceived;

        public static void EvtGameServerIdReceived(string serverId)
        {
            if (GameServerIdReceived != null) GameServerIdReceived(serverId);
        }

        public static void EvtMiningStationInfoReceived(Nebula.Client.MiningStationInfo info)
        {
            if (MiningStationInfoReceived != null) MiningStationInfoReceived(info);
        }

        public static void EvtPlanetObjectInfoReceived(Nebula.Client.Planets.PlanetObjectInfo info)
        {
            if (PlanetObjectInfoReceived != null) PlanetObjectInfoReceived(info);
        }

        public static void EvtPassiveBonusComplete(Nebula.Client.PassiveBonuses.PassiveBonusInfo bonus)
        {
            if (PassiveBonusComplete != null) PassiveBonusComplete(bonus);
        }

        public static void EvtPlayerPassiveBonusesReceived(Nebula.Client.PassiveBonuses.PlayerPassiveBonuses bonuses)
        {
            if (PlayerPassiveBonusesReceived != null) PlayerPassiveBonusesReceived(bonuses);
        }
    }
}
